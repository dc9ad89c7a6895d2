/*
 * Holds a skin descriptor: a version, the skin model name, and one UEModelSkinBoneName entry per
 * renderer. The stream layout is an Int32 version, the name string, an Int32 entry count, and then
 * each entry's own layout. UEModelSkin fills this from a TextAsset and reads BoneNameList when
 * binding renderers to skeleton bones.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace BelraVex
{
    public class UEModelSkinData
    {
        public const string Format_SkinModelName	    = "SkinModelName: ";
        public const string Format_SkinBoneCount	    = "SkinBoneCount: ";
        public const string msSkinDataExt	            = ".skin.bytes";


        protected int               mVersion             = 0;
        protected string            mSkinModelName       = string.Empty;
        protected List<UEModelSkinBoneName> mBoneNameList = new List<UEModelSkinBoneName>();
        
        public UEModelSkinData()
        { }

        public string SkinModelName
        {
            get { return mSkinModelName; }
            set { mSkinModelName = value; }
        }

        public List<UEModelSkinBoneName> BoneNameList
        {
            get { return mBoneNameList; }
            set { mBoneNameList = value; }
        }

        public void Clear()
        {
            SkinModelName = string.Empty;
            BoneNameList.Clear();
        }

        /// <summary>
        /// ModelSkinName + "_Android"; 用于在model用该name加载模型,为蒙皮加载约定;
        /// </summary>
        /// <returns></returns>
        internal string GetSkinPathName()
        {
            // The suffix is always appended, so "Hero" becomes "Hero_Android".
            return SkinModelName + "_Android";
        }

        public void CreateSkinBones(string name, string[] list)
        {
            UEModelSkinBoneName data = new UEModelSkinBoneName();
            data.Name = name;
            data.BoneList = list;
            mBoneNameList.Add(data);
        }

        public bool Load(UEBinaryFile fs, uint version)
        {
            if (fs == null || fs.Reader == null)
            {
                return false;
            }

            // Save writes the version as the uint 1, and its four bytes read back here as the
            // Int32 1. Values below 1 reject the file.
            mVersion = fs.Reader.ReadInt32();
            if (mVersion < 1)
            {
                UELogMan.LogError("load SkinBoneName error for old version: " + mVersion, LoggerFile.LF_DEFAULT);
                return false;
            }

            mSkinModelName = EditSLBinary.LoadString(fs);
            // Only names that contain this marker are converted; all other names are kept as read.
            if (mSkinModelName.Contains("Assets&Resources&"))
            {
                mSkinModelName = BelraVexFileUtil.GetResourcePathNameByPath(mSkinModelName);
            }

            // A negative count skips the loop and leaves the list empty.
            int count = fs.Reader.ReadInt32();

            mBoneNameList.Clear();
            for (int i = 0; i < count; ++i)
            {
                UEModelSkinBoneName node = new UEModelSkinBoneName();
                // The entry's Load result is ignored. Entries receive the caller's version
                // argument, not mVersion.
                node.Load(fs, version);
                mBoneNameList.Add(node);
            }
            return true;
        }

        public bool Save(UEBinaryFile fs)
        {
            if (fs == null || fs.Writer == null)
            {
                return false;
            }

            //version
            fs.Writer.Write(1u);

            EditSLBinary.SaveString(fs, mSkinModelName);

            int count = mBoneNameList.Count;
            fs.Writer.Write(count);

            for (int i = 0; i < count; ++i)
            {
                mBoneNameList[i].Save(fs);
            }

            return true;
        }
    }
}
