/*
 * Carries one spawn area's placement and settings, copies them field by field, and reads, writes
 * or text-dumps them in a fixed field order that Load and Save share.
 */
using System;
using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// Spawn area of NPCs and monsters: where and how large, the controller that switches it, and
    /// the areas attached to it as "count,id,id...".
    /// </summary>
    [UEDisplayName("NPC区域属性")]
    public class UEScnNpcArea
    {
        public Vector3 Pos;
        public Vector3 Dir = Vector3.zero;
        /// <summary>
        /// Until CloneData or Load replaces it, the extent is 3 on x and z and 0 on y.
        /// </summary>
        public Vector3 Exts = new Vector3(3f, 0f, 3f);
        public uint AreaID;
        public int ExportID;
        public int CtrlKey;
        public bool InitGen = true;
        /// <summary>
        /// "0" is the count-only form of the attached list: zero attached areas.
        /// </summary>
        public String AttachAreaID = "0";

        /// <summary>
        /// Vector3 is a struct and strings are immutable, so the copy shares nothing that a later
        /// change to data could alter.
        /// </summary>
        public void CloneData(UEScnNpcArea data)
        {
            Pos = data.Pos;
            Dir = data.Dir;
            Exts = data.Exts;
            AreaID = data.AreaID;
            ExportID = data.ExportID;
            CtrlKey = data.CtrlKey;
            InitGen = data.InitGen;
            AttachAreaID = data.AttachAreaID;
        }

        /// <summary>
        /// The read order must match Save exactly; reordering either side misreads every field
        /// after the change. version reaches only LoadStringIDs, which does not use it.
        /// </summary>
        public bool Load(UEBinaryFile fs, uint version)
        {
            // On false no field has been changed.
            if (fs == null || fs.Reader == null)
            {
                return false;
            }
            AreaID = fs.Reader.ReadUInt32();
            ExportID = fs.Reader.ReadInt32();
            Pos = EditSLBinary.LoadVector3(fs);
            Dir = EditSLBinary.LoadVector3(fs);
            Exts = EditSLBinary.LoadVector3(fs);
            CtrlKey = fs.Reader.ReadInt32();
            InitGen = EditSLBinary.LoadBool(fs);
            AttachAreaID = LoadStringIDs(fs, version);
            return true;
        }

        public bool Save(UEBinaryFile fs)
        {
            if (fs == null || fs.Writer == null)
            {
                return false;
            }
            fs.Writer.Write(AreaID);
            fs.Writer.Write(ExportID);
            EditSLBinary.SaveVector3(fs, Pos);
            EditSLBinary.SaveVector3(fs, Dir);
            EditSLBinary.SaveVector3(fs, Exts);
            fs.Writer.Write(CtrlKey);
            EditSLBinary.SaveBool(fs, InitGen);
            SaveStringIDs(fs, AttachAreaID);
            return true;
        }

        public bool WriteLog(UETextFile file)
        {
            // Lines go through UETextFile.WriteLine, which drops them when the file has no open
            // writer.
            if (file == null)
            {
                return false;
            }
            file.WriteLine("AreaID: " + AreaID);
            file.WriteLine("ExportID: " + ExportID);
            file.WriteLine("Pos: " + Pos);
            file.WriteLine("Dir: " + Dir);
            file.WriteLine("Exts: " + Exts);
            file.WriteLine("CtrlKey: " + CtrlKey);
            file.WriteLine("InitGen: " + InitGen);
            file.WriteLine("AttachAreaID: " + AttachAreaID);
            return true;
        }

        /// <summary>
        /// The ids of attached areas, kept as the text "count,id,id...".
        /// </summary>
        public static string LoadStringIDs(UEBinaryFile fs, uint version)
        {
            return EditSLBinary.LoadString(fs);
        }

        public static void SaveStringIDs(UEBinaryFile fs, string ids)
        {
            // Null or empty is written as "0", so a reload always yields at least the count.
            EditSLBinary.SaveString(fs, string.IsNullOrEmpty(ids) ? "0" : ids);
        }
    }
}
