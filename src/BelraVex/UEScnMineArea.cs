/*
 * Holds the settings of one resource area: where it is, its size and direction, how resources
 * spawn and revive, and which other areas it is attached to. The fields are copied, read and
 * written as a fixed binary sequence, and WriteLog dumps them as text. The layout of the attached
 * area IDs depends on the data version. GenID and AttachNum are copied by CloneData but are not
 * part of the stream.
 */
using System;
using UnityEngine;

namespace BelraVex
{
    [UEDisplayName("矿物区域属性")]
    public class UEScnMineArea
    {
        public UEScnMineArea()
        {
        }

        public void CloneData(UEScnMineArea data)
        {
            NumRes = data.NumRes;
            Pos = data.Pos;
            Dir = data.Dir;
            Exts = data.Exts;
            InitGen = data.InitGen;
            AutoRevive = data.AutoRevive;
            ValidOnce = data.ValidOnce;
            GenID = data.GenID;
            CtrlKey = data.CtrlKey;
            MaxNum = data.MaxNum;
            ExportID = data.ExportID;
            AttachNum = data.AttachNum;
            AttachAreaID = data.AttachAreaID;
        }
        public bool Load(UEBinaryFile fs, uint version)
        {
            if (fs == null || fs.Reader == null)
            {
                return false;
            }
            NumRes = fs.Reader.ReadInt32();
            // Pos and Dir are stored through EditSLBinary; Exts keeps only its x and z parts.
            Pos = EditSLBinary.LoadVector3(fs);
            Dir = EditSLBinary.LoadVector3(fs);
            // Exts.y is never read, so it keeps its current value, 0 by default.
            Exts.x = fs.Reader.ReadSingle();
            Exts.z = fs.Reader.ReadSingle();
            // Booleans are stored as Int32; any nonzero value loads as true.
            InitGen = Convert.ToBoolean(fs.Reader.ReadInt32());
            AutoRevive = fs.Reader.ReadInt32();
            ValidOnce = Convert.ToBoolean(fs.Reader.ReadInt32());
            CtrlKey = fs.Reader.ReadInt32();
            MaxNum = fs.Reader.ReadInt32();
            ExportID = fs.Reader.ReadInt32();
            //兼容0.18到0.20版本的数据
            if (version >= 3)
            {
                // From version 3 on, the attached areas are a string of IDs read through
                // UEScnNpcArea.LoadStringIDs.
                AttachAreaID = UEScnNpcArea.LoadStringIDs(fs, version);
            }
            else
            {
                // Older data holds an Int32 count followed by that many Int32 values. They are
                // read and discarded so that the stream position stays correct, and AttachAreaID
                // keeps its current value.
                LoadAttachAreaID(fs, version);
            }


            return true;
        }

        public bool Save(UEBinaryFile fs)
        {
            if (fs == null || fs.Writer == null)
            {
                return false;
            }
            fs.Writer.Write(NumRes);
            EditSLBinary.SaveVector3(fs, Pos);
            EditSLBinary.SaveVector3(fs, Dir);
            fs.Writer.Write(Exts.x);
            fs.Writer.Write(Exts.z);
            fs.Writer.Write(Convert.ToInt32(InitGen));
            fs.Writer.Write(AutoRevive);
            fs.Writer.Write(Convert.ToInt32(ValidOnce));
            fs.Writer.Write(CtrlKey);
            fs.Writer.Write(MaxNum);
            fs.Writer.Write(ExportID);
            // Save always writes the string-ID layout, whatever version the data was loaded from.
            UEScnNpcArea.SaveStringIDs(fs , AttachAreaID);
            return true;
        }
        public bool WriteLog(UETextFile file)
        {
            if (file == null)
            {
                return false;
            }

            // One line per field, each giving the runtime type name and the value, in Save order
            // except AttachAreaID comes last.
            file.WriteLine(NumRes.GetType().ToString() + ": " + NumRes);
            file.WriteLine(Pos.GetType().ToString() + ": " + Pos);
            file.WriteLine(Dir.GetType().ToString() + ": " + Dir);
            file.WriteLine(Exts.x.GetType().ToString() + ": " + Exts.x);
            file.WriteLine(Exts.z.GetType().ToString() + ": " + Exts.z);
            file.WriteLine(InitGen.GetType().ToString() + ": " + InitGen);
            file.WriteLine(AutoRevive.GetType().ToString() + ": " + AutoRevive);
            file.WriteLine(ValidOnce.GetType().ToString() + ": " + ValidOnce);
            file.WriteLine(CtrlKey.GetType().ToString() + ": " + CtrlKey);
            file.WriteLine(MaxNum.GetType().ToString() + ": " + MaxNum);
            file.WriteLine(ExportID.GetType().ToString() + ": " + ExportID);
            file.WriteLine(AttachAreaID.GetType().ToString() + ": " + AttachAreaID);
            return true;
        }
        private bool LoadAttachAreaID(UEBinaryFile fs, uint version)
        {
            // Reads the count and then skips that many Int32 values without storing them.
            int count = fs.Reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                fs.Reader.ReadInt32();
            }
            return true;
        }
        private bool SaveAttachAreaID(UEBinaryFile fs)
        {
            if (fs == null || fs.Writer == null)
            {
                return false;
            }
            if (string.IsNullOrEmpty(AttachAreaID))
            {
                fs.Writer.Write(0);
                return true;
            }
            var ary = AttachAreaID.Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            if (ary.Length < 1)
            {
                fs.Writer.Write(0);
                return true;
            }
            var count = Convert.ToInt32(ary[0]);
            if (count < 1)
            {
                fs.Writer.Write(count);
                return false;
            }
            if (ary.Length - 1 < count)
            {
                fs.Writer.Write(0);
                return false;
            }
            try
            {
                fs.Writer.Write(count);
                for (int i = 1; i < ary.Length; i++)
                {
                    int cur = Convert.ToInt32(ary[i]);
                    fs.Writer.Write(cur);
                }
            }
            catch (Exception exp)
            {
                UELogMan.LogException(exp, LoggerFile.LF_DEFAULT);
                return false;
            }
            return true;
        }
        public Vector3 Pos;
        public Vector3 Dir = Vector3.zero;
        /// <summary>
        /// Default footprint is 3 by 3 in x and z.
        /// </summary>
        public Vector3 Exts = new Vector3(3f, 0f, 3f);
        public int NumRes = 1;
        public bool InitGen = true;
        public int AutoRevive;
        public bool ValidOnce = true;
        public int GenID;
        public int CtrlKey;
        public int MaxNum = 1;
        public int ExportID;
        public int AttachNum;
        /// <summary>
        /// Text list of attached area IDs, in the form that UEScnNpcArea.SaveStringIDs and
        /// LoadStringIDs use.
        /// </summary>
        public String AttachAreaID = "0";
    }
}
