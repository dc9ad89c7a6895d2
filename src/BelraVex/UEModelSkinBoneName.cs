/*
 * Holds one descriptor entry: a renderer name and the ordered skeleton bone names that renderer is
 * skinned to. It is serialized as a string, an Int32 count, and then that many strings.
 */
using UnityEngine;

namespace BelraVex
{
    public class UEModelSkinBoneName
    {
        public const string Format_SkinBoneName   = "SkinBoneName: ";
        public const string Format_SkinBoneCount  = "SkinBoneCount: ";
        public const string Format_SkinBone       = "SkinBone: ";

        public string mName = string.Empty;
        /// <summary>
        /// Backs BoneList; it stays null until Load runs or a list is assigned.
        /// </summary>
        public string[] mBoneList;

        public UEModelSkinBoneName()
        { }
        [UEDisplayName("蒙皮名字")]
        [UEPropertyShow(UEPropertyShowType.ReadOnly)]
        public string Name
        {
            get;
            set;
        }

        [UEDisplayName("蒙皮骨骼")]
        [UEPropertyShow(UEPropertyShowType.ReadOnly)]
        public string[] BoneList
        {
            get { return mBoneList; }
            set { mBoneList = value; }
        }
        public bool Load(UEBinaryFile fs, uint version)
        {
            if (fs == null || fs.Reader == null)
            {
                return false;
            }

            Name = EditSLBinary.LoadString(fs);

            // The count is read unchecked. Zero gives an empty list, and a negative value makes
            // the array allocation throw OverflowException.
            int count = fs.Reader.ReadInt32();
            BoneList = new string[count];
            for (int i = 0; i < count; ++i )
            {
                BoneList[i] = EditSLBinary.LoadString(fs);
            }
            return true;
        }

        public bool Save(UEBinaryFile fs)
        {
            if (fs == null || fs.Writer == null)
            {
                return false;
            }
            EditSLBinary.SaveString(fs, Name);

            // Requires BoneList to be set; a null list throws here.
            int count = BoneList.Length;
            fs.Writer.Write(count);

            for (int i = 0; i < count; ++i)
            {
                EditSLBinary.SaveString(fs, BoneList[i]);
            }
            return true;
        }
    }
}
