using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// Reads and writes the values of the scene data files that BinaryReader and BinaryWriter
    /// have no form for.
    /// </summary>
    public class EditSLBinary
    {
        /// <summary>
        /// A length-prefixed string; null is written as empty.
        /// </summary>
        public static string LoadString(UEBinaryFile fs)
        {
            return fs.Reader.ReadString();
        }

        public static void SaveString(UEBinaryFile fs, string str)
        {
            fs.Writer.Write(str == null ? string.Empty : str);
        }

        public static bool LoadBool(UEBinaryFile fs)
        {
            return fs.Reader.ReadBoolean();
        }

        public static void SaveBool(UEBinaryFile fs, bool b)
        {
            fs.Writer.Write(b);
        }

        public static Vector3 LoadVector3(UEBinaryFile fs)
        {
            float x = fs.Reader.ReadSingle();
            float y = fs.Reader.ReadSingle();
            float z = fs.Reader.ReadSingle();
            return new Vector3(x, y, z);
        }

        public static void SaveVector3(UEBinaryFile fs, Vector3 v)
        {
            fs.Writer.Write(v.x);
            fs.Writer.Write(v.y);
            fs.Writer.Write(v.z);
        }

        /// <summary>
        /// A box is stored as its Mins and Maxs.
        /// </summary>
        public static AABB LoadAABB(UEBinaryFile fs)
        {
            Vector3 mins = LoadVector3(fs);
            Vector3 maxs = LoadVector3(fs);
            return new AABB(mins, maxs);
        }

        public static void SaveAABB(UEBinaryFile fs, AABB box)
        {
            SaveVector3(fs, box.Mins);
            SaveVector3(fs, box.Maxs);
        }
    }
}
