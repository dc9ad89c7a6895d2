/*
 * Controller records for a scene, each holding two calendar-style times, stored in a fixed binary
 * layout. UEScnCtrl.Load and Save walk the same field order and hand the two UEScnCtrlTime blocks
 * to their own Load and Save. WriteLog dumps the same fields as text lines. CloneData copies one
 * record into another, and Clear returns the fields to their starting values, with Name set to
 * empty.
 */
using System;
using UnityEngine;

namespace BelraVex
{
    ///////////////////////////////////////////////////////////////////////////////////////////////////

    public class UEScnCtrlTime
    {
        /// <summary>
        /// In the time fields, -1 marks a part as unset; Minutes starts at 0 instead, and Clear
        /// restores the same values.
        /// </summary>
        public Int32 Year = -1;

        public Int32 Month = -1;

        public Int32 Week = -1;

        public Int32 Day = -1;

        public Int32 Hours = -1;

        public Int32 Minutes = 0;

        public void CloneData(UEScnCtrlTime data)
        {
            Year = data.Year;
            Month = data.Month;
            Week = data.Week;
            Day = data.Day;
            Hours = data.Hours;
            Minutes = data.Minutes;
        }

        /// <summary>
        /// Reads six Int32 values, 24 bytes, in the order Save writes them; version is accepted but
        /// does not change the layout.
        /// </summary>
        public bool Load(UEBinaryFile fs, UInt32 version)
        {
            if (fs == null || fs.Reader == null)
                return false;

            Year = fs.Reader.ReadInt32();
            Month = fs.Reader.ReadInt32();
            Week = fs.Reader.ReadInt32();
            Day = fs.Reader.ReadInt32();
            Hours = fs.Reader.ReadInt32();
            Minutes = fs.Reader.ReadInt32();

            return true;
        }

        public bool Save(UEBinaryFile fs)
        {
            if (fs == null || fs.Writer == null)
                return false;

            fs.Writer.Write(Year);
            fs.Writer.Write(Month);
            fs.Writer.Write(Week);
            fs.Writer.Write(Day);
            fs.Writer.Write(Hours);
            fs.Writer.Write(Minutes);

            return true;
        }

        /// <summary>
        /// Each line is the runtime type name followed by the value, for example System.Int32: -1
        /// for an unset Year.
        /// </summary>
        public bool WriteLog(UETextFile file)
        {
            if(file == null)
                return false;
            file.WriteLine(Year.GetType().ToString() + ": " + Year);
            file.WriteLine(Month.GetType().ToString() + ": " + Month);
            file.WriteLine(Week.GetType().ToString() + ": " + Week);
            file.WriteLine(Day.GetType().ToString() + ": " + Day);
            file.WriteLine(Hours.GetType().ToString() + ": " + Hours);
            file.WriteLine(Minutes.GetType().ToString() + ": " + Minutes);
            return true;
        }

        public void Clear()
        {
            Year = -1;
            Month = -1;
            Week = -1;
            Day = -1;
            Hours = -1;
            Minutes = 0;
        }
    };
    
    /// <summary>
    /// A controller record whose binary form is 212 bytes. It holds Key and ControllerID, then 128
    /// reserved bytes, then Actived, WaitTime and StopTime. Two flag words and two 24-byte time
    /// blocks follow, and ActiveTimeRange and RepeatActived come last.
    /// </summary>
    [UEDisplayName("控制器属性")]
    public class UEScnCtrl
    {
        public Int32 Key;

        public Int32 ControllerID;

        public string Name;

        /// <summary>
        /// Starts at 1, and Clear sets it back to 1, while the other counters reset to 0.
        /// </summary>
        public Int32 Actived = 1;

        public Int32 WaitTime;

        public Int32 StopTime;

        public bool ActiveTimeInvalid;

        public bool StopTimeInvalid;

        public Int32 ActiveTimeRange;

        public Int32 RepeatActived;

        public UEScnCtrlTime ActiveTime = new UEScnCtrlTime();

        public UEScnCtrlTime CStopTime = new UEScnCtrlTime();

        /// <summary>
        /// Puts both time blocks into their unset state with -1 parts.
        /// </summary>
        public UEScnCtrl()
        {
            ActiveTime.Clear();
            CStopTime.Clear();
        }

        /// <summary>
        /// Copies every field except Key, so the target keeps its own key.
        /// </summary>
        public void CloneData(UEScnCtrl data)
        {
            ControllerID = data.ControllerID;
            Name = data.Name;
            Actived = data.Actived;
            WaitTime = data.WaitTime;
            StopTime = data.StopTime;
            ActiveTimeInvalid = data.ActiveTimeInvalid;
            StopTimeInvalid = data.StopTimeInvalid;
            ActiveTime.CloneData(data.ActiveTime);
            CStopTime.CloneData(data.CStopTime);
            ActiveTimeRange = data.ActiveTimeRange;
            RepeatActived = data.RepeatActived;
        }

        public bool Load(UEBinaryFile fs, UInt32 version)
        {
            if (fs == null || fs.Reader == null)
                return false;

            Key = fs.Reader.ReadInt32();
            ControllerID = fs.Reader.ReadInt32();
            // Skips the 128-byte block that Save fills with zeros. Name is not read from the file,
            // so it keeps whatever value it had before Load.
            fs.Reader.ReadBytes(128);
            Actived = fs.Reader.ReadInt32();
            WaitTime = fs.Reader.ReadInt32();
            StopTime = fs.Reader.ReadInt32();
            // Reads the four-byte inverted Int32 that Save writes for each flag, so both
            // layouts must change together.
            ActiveTimeInvalid = fs.Reader.ReadInt32() == 0;
            StopTimeInvalid = fs.Reader.ReadInt32() == 0;
            // The two time blocks sit between the flags and ActiveTimeRange, matching the order
            // Save writes them.
            ActiveTime.Load(fs, version);
            CStopTime.Load(fs, version);
            ActiveTimeRange = fs.Reader.ReadInt32();
            RepeatActived = fs.Reader.ReadInt32();
            return true;
        }

        public bool Save(UEBinaryFile fs)
        {
            if (fs == null || fs.Writer == null)
                return false;

            fs.Writer.Write(Key);
            fs.Writer.Write(ControllerID);
            // Writes 128 zero bytes where Load expects its skipped block; Name itself is not
            // written.
            fs.Writer.Write(new byte[128]);
            fs.Writer.Write(Actived);
            fs.Writer.Write(WaitTime);
            fs.Writer.Write(StopTime);
            // Flags are stored inverted: a false ActiveTimeInvalid is written as 1 and a true one
            // as 0.
            fs.Writer.Write(Convert.ToInt32(!ActiveTimeInvalid));
            fs.Writer.Write(Convert.ToInt32(!StopTimeInvalid));
            ActiveTime.Save(fs);
            CStopTime.Save(fs);
            fs.Writer.Write(ActiveTimeRange);
            fs.Writer.Write(RepeatActived);
            return true;
        }

        public bool WriteLog(UETextFile file)
        {
            if(file == null)
                return false;
            // FullName yields the same System.Int32 text that ToString gives on the other lines.
            file.WriteLine(Key.GetType().FullName + ": " + Key);
            file.WriteLine(ControllerID.GetType().ToString() + ": " + ControllerID);

            // Calling GetType on a null Name would throw, so a null or empty Name falls back to a
            // fixed Name: label.
            if(!string.IsNullOrEmpty(Name))
                file.WriteLine(Name.GetType().ToString() + ": " + Name);
            else
                file.WriteLine("Name: " + Name);
            file.WriteLine(Actived.GetType().ToString() + ": " + Actived);
            file.WriteLine(WaitTime.GetType().ToString() + ": " + WaitTime);
            file.WriteLine(StopTime.GetType().ToString() + ": " + StopTime);
            file.WriteLine(ActiveTimeInvalid.GetType().ToString() + ": " + ActiveTimeInvalid);
            file.WriteLine(StopTimeInvalid.GetType().ToString() + ": " + StopTimeInvalid);
            ActiveTime.WriteLog(file);
            CStopTime.WriteLog(file);
            file.WriteLine(ActiveTimeRange.GetType().ToString() + ": " + ActiveTimeRange);
            file.WriteLine(RepeatActived.GetType().ToString() + ": " + RepeatActived);
            return true;
        }
        public void Clear()
        {
            Key = 0;
            ControllerID = 0;
            // Name becomes an empty string here, not null.
            Name = string.Empty;
            Actived = 1;
            WaitTime = 0;
            StopTime = 0;
            ActiveTimeInvalid = false;
            StopTimeInvalid = false;
            ActiveTimeRange = 0;
            RepeatActived = 0;
            ActiveTime.Clear();
            CStopTime.Clear();
        }
    };
}
