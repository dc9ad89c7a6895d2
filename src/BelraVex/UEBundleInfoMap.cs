/*
 * Keeps the catalogue of asset bundles: an ordered list of UEBundle entries plus a dictionary from
 * asset name to the bundle that holds it. It reads and writes that catalogue as a UTF-16 binary or
 * text file. Every load path clears both collections first, then rebuilds them bundle by bundle,
 * each bundle adding its own asset names through AddAssetDic. The binary layout is a uint version,
 * an int bundle count, then one record per bundle; the text layout puts the version and count on
 * their own lines before the bundle records. Lookups by bundle name scan the list, while lookups
 * by asset name use the dictionary.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace BelraVex
{
    //包列表
    public class UEBundleInfoMap
    {
        /// <summary>
        /// File name appended to the streaming or persistent bundle directory; as a public static
        /// field it can be changed at runtime.
        /// </summary>
        public static string BUNDLE_INFO_NAME = "BundleInfo.bytes";

        /// <summary>
        /// Bundles in file order; Equal and GetBundleByIndex depend on this order, and SaveBinary
        /// and SaveText write it back unchanged.
        /// </summary>
        List<UEBundle> mLstBundle = new List<UEBundle>();
        /// <summary>
        /// Asset name to owning bundle, kept in step with mLstBundle: every path that adds a bundle
        /// calls AddAssetDic, and every removal path calls RemoveAssetDic or clears both
        /// collections.
        /// </summary>
        Dictionary<string, UEBundle> mDicAssetName = new Dictionary<string, UEBundle>();
        public UEBundleInfoMap()
        {
        }

        /// <summary>
        /// Format version read from the file header and passed to each UEBundle load; SaveDLCFile
        /// writes it back, and Release resets it to 0.
        /// </summary>
        public uint Version { get; set; }

        /// <summary>
        /// Unlike UnLoadBundleMap, which only empties the collections, this releases each bundle
        /// with Release(true) before clearing.
        /// </summary>
        public void Release()
        {
            for (int i = 0; i < mLstBundle.Count; i++)
            {
                mLstBundle[i].Release(true);
            }
            mLstBundle.Clear();
            mDicAssetName.Clear();
            Version = 0;
        }

        /// <summary>
        /// Returns false without reading when the file is absent; the file is always parsed as
        /// binary.
        /// </summary>
        public bool LoadDLCFileFromStreaming()
        {
            string path = BelraVexFileUtil.BUNDLE_STREAMING_DIRECTORY + BUNDLE_INFO_NAME;
            if (!File.Exists(path))
            {
                return false;
            }
            return LoadFromPath(path, true);
        }
        
        //从缓存中读DLC文件
        public bool LoadDLCFileFromPersist()
        {
            // Same as the streaming version but under BUNDLE_DIRECTORY, which is also where
            // SaveDLCFile writes, so a saved catalogue is read back here.
            string path = BelraVexFileUtil.BUNDLE_DIRECTORY + BUNDLE_INFO_NAME;
            if (!File.Exists(path))
            {
                return false;
            }
            return LoadFromPath(path, true);
        }

        public bool SaveDLCFile()
        {
            string path = BelraVexFileUtil.BUNDLE_DIRECTORY + BUNDLE_INFO_NAME;
            // Always saves in binary, with the current Version as the header.
            return SaveToPath(path, Version, true);
        }

        /// <summary>
        /// Returns false for null bytes or when the reader cannot open them, otherwise the result
        /// of LoadBinary or LoadText; the reader is closed on each of these returns.
        /// </summary>
        public bool LoadFromBytes(byte[] bytes, bool binary = true)
        {
            if (bytes == null)
            {
                return false;
            }
            bool b = true;
            if (!binary)
            {
                UETextFile fs = new UETextFile(Encoding.Unicode);
                if (!fs.OpenRead(bytes))
                {
                    fs.Close();
                    return false;
                }
                b = LoadText(fs);
                fs.Close();
            }
            else
            {
                UEBinaryFile fs = new UEBinaryFile(Encoding.Unicode);
                if (!fs.OpenRead(bytes))
                {
                    fs.Close();
                    return false;
                }
                b = LoadBinary(fs);
                fs.Close();
            }
            return b;
        }

        public bool LoadFromPath(string path, bool binary = true)
        {
            if (!binary)
            {
                UETextFile fs = new UETextFile(Encoding.Unicode);
                if (!fs.OpenRead(path))
                {
                    fs.Close();
                    return false;
                }
                bool b = LoadText(fs);
                fs.Close();
                return b;
            }
            else
            {
                UEBinaryFile fs = new UEBinaryFile(Encoding.Unicode);
                if (!fs.OpenRead(path))
                {
                    fs.Close();
                    return false;
                }
                bool b = LoadBinary(fs);
                fs.Close();
                return b;
            }
        }

        /// <summary>
        /// bundleid is written as the header version in place of the Version property;
        /// OPEN_WRITE_CREATE lets the call create the file when it does not exist.
        /// </summary>
        public bool SaveToPath(string path, uint bundleid, bool binary = true)
        {
            if (!binary)
            {
                UETextFile fs = new UETextFile(Encoding.Unicode);
                if (!fs.OpenWrite(path, OPEN_MODE.OPEN_WRITE_CREATE))
                {
                    fs.Close();
                    return false;
                }
                bool b = SaveText(fs, bundleid);
                fs.Close();
                return b;
            }
            else
            {
                UEBinaryFile fs = new UEBinaryFile(Encoding.Unicode);
                if (!fs.OpenWrite(path, OPEN_MODE.OPEN_WRITE_CREATE))
                {
                    fs.Close();
                    return false;
                }
                bool b = SaveBinary(fs, bundleid);
                fs.Close();
                return b;
            }
        }

        protected bool LoadBinary(UEBinaryFile fs)
        {
            if (fs == null)
            {
                return false;
            }
            // Existing entries are cleared before reading, so after a failure the map holds only
            // the bundles read before it, and Version keeps the value just read.
            UnLoadBundleMap();
            try
            {
                Version = fs.Reader.ReadUInt32();
                // Bundle count from the header; a count of 0 yields an empty map and a true
                // result.
                int c = fs.Reader.ReadInt32();
                UEBundle bundle;
                for (int i = 0; i < c; i++)
                {
                    bundle = new UEBundle();
                    if (bundle.Load(fs, Version))
                    {
                        mLstBundle.Add(bundle);
                        bundle.AddAssetDic(mDicAssetName);
                    }
                    else
                    {
                        // The first bundle that fails to load stops reading: later records are
                        // skipped and false is returned.
                        return false;
                    }
                }
            }
            catch (Exception e)
            {
                // Any read error, such as reading past the end of the data, is logged and reported
                // as false.
                UELogMan.LogException(e);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Compares bundles position by position with UEBundle.Equal; Version is not compared, and
        /// the same bundles in a different order count as different.
        /// </summary>
        public bool Equal(UEBundleInfoMap uim)
        {
            if (mLstBundle.Count != uim.mLstBundle.Count)
            {
                return false;
            }
            for (int i = 0; i < mLstBundle.Count; i++)
            {
                if (!mLstBundle[i].Equal(uim.mLstBundle[i]))
                {
                    return false;
                }
            }
            return true;
        }

        protected bool SaveBinary(UEBinaryFile fs,uint version)
        {
            if (fs == null)
            {
                return false;
            }
            fs.Writer.Write(version);
            int c = mLstBundle.Count;
            fs.Writer.Write(c);
            bool bret = true;
            // Keeps saving after a bundle fails, so the file still holds every record that saved;
            // the result is false if any bundle failed.
            for (int i = 0; i < c; i++)
            {
                if (!mLstBundle[i].Save(fs))
                {
                    bret = false;
                }
            }
            return bret;
        }

        protected bool LoadText(UETextFile fs)
        {
            if (fs == null)
            {
                return false;
            }
            UnLoadBundleMap();
            // uint.Parse and int.Parse sit outside any try block, so a malformed or missing header
            // line throws to the caller instead of returning false.
            Version = uint.Parse(fs.Reader.ReadLine());

            int c = int.Parse(fs.Reader.ReadLine());
            UEBundle bundle;
            for (int i = 0; i < c; i++)
            {
                bundle = new UEBundle();
                // A bundle whose LoadText fails is left out and reading moves on to the next
                // record, so the result stays true.
                if (bundle.LoadText(fs, Version))
                {
                    mLstBundle.Add(bundle);
                    bundle.AddAssetDic(mDicAssetName);
                }
            }

            return true;
        }

        protected bool SaveText(UETextFile fs,uint version)
        {
            if (fs == null)
            {
                return false;
            }
            fs.Writer.WriteLine(version);
            int c = mLstBundle.Count;
            fs.Writer.WriteLine(c);
            bool bret = true;
            for (int i = 0; i < c; i++)
            {
                if (!mLstBundle[i].SaveText(fs))
                {
                    bret = false;
                }
            }
            return bret;
        }

        /// <summary>
        /// Clears both collections without calling Release on the bundles.
        /// </summary>
        public void UnLoadBundleMap()
        {
            mLstBundle.Clear();
            mDicAssetName.Clear();
        }

        /// <summary>
        /// Reuses the bundle with that name if one exists; otherwise a new one is appended and
        /// registered in the asset dictionary. The asset is then added to that bundle, so repeated
        /// calls with the same bundle name all reach one entry.
        /// </summary>
        public UEBundle RegisterBundleName(string assetname, string bundlename)
        {
            UEBundle bundle = GetBundle(bundlename);
            if (bundle == null)
            {
                bundle = new UEBundle(bundlename);
                mLstBundle.Add(bundle);
                bundle.AddAssetDic(mDicAssetName);
            }
            bundle.AddFile(assetname);

            return bundle;
        }

        internal void UnRegisterByBundleName(string bundleName)
        {
            for (int i = 0; i < mLstBundle.Count; i++)
            {
                if (mLstBundle[i].BundleName == bundleName)
                {
                    // Only the first bundle with that name is removed, along with its entries in
                    // mDicAssetName.
                    RemoveAssetDic(mLstBundle[i]);
                    mLstBundle.RemoveAt(i);
                    break;
                }
            }
        }

        /// <summary>
        /// Linear scan returning the first bundle whose BundleName matches, or null.
        /// </summary>
        internal UEBundle GetBundle(string bundlename)
        {
            for (int i = 0; i < mLstBundle.Count; i++)
            {
                if (mLstBundle[i].BundleName == bundlename)
                {
                    return mLstBundle[i];
                }
            }
            return null;
        }

        internal bool HasAsset(string assetname)
        {
            return mDicAssetName.ContainsKey(assetname);
        }

        /// <summary>
        /// Dictionary lookup; returns null when the asset name is unknown.
        /// </summary>
        public UEBundle GetBundleByAssetName(string assetname)
        {
            UEBundle ueb = null;
            mDicAssetName.TryGetValue(assetname, out ueb);
            return ueb;
        }

        /// <summary>
        /// Removes the bundle from the list and every dictionary key that maps to it.
        /// </summary>
        internal void RemoveBundle(UEBundle bundle)
        {
            mLstBundle.Remove(bundle);
            RemoveAssetDic(bundle);
        }

        private void RemoveAssetDic(UEBundle bundle)
        {
            // Keys are gathered first because removing from a Dictionary while enumerating it
            // throws InvalidOperationException.
            List<string> keys = new List<string>();
            foreach (KeyValuePair<string, UEBundle> kv in mDicAssetName)
            {
                if (kv.Value == bundle)
                {
                    keys.Add(kv.Key);
                }
            }
            for (int i = 0; i < keys.Count; i++)
            {
                mDicAssetName.Remove(keys[i]);
            }
        }

        /// <summary>
        /// Scans the bundles with HasAsset and skips mDicAssetName, returning the first match;
        /// returns an empty string, not null, when no bundle has the asset.
        /// </summary>
        internal string GetBundleName(string assetname)
        {
            for (int i = 0; i < mLstBundle.Count; i++)
            {
                if (mLstBundle[i].HasAsset(assetname))
                {
                    return mLstBundle[i].BundleName;
                }
            }
            return string.Empty;
        }

        internal int GetCount()
        {
            return mLstBundle.Count;
        }

        //得到所有没有加卸载的资源
        public List<UEBundle> GetNotUnloadBundle()
        {
            // Builds a new list of the bundles whose Bundle field is non-null, in list order.
            List<UEBundle> lstb = new List<UEBundle>();
            for (int i = 0; i < mLstBundle.Count; i++)
            {
                if (mLstBundle[i].Bundle != null)
                {
                    lstb.Add(mLstBundle[i]);
                }
            }

            return lstb;
        }

        internal UEBundle GetBundleByIndex(int index)
        {
            // Returns null for an index outside 0 to Count-1 instead of throwing.
            if (index < 0 || index >= mLstBundle.Count)
            {
                return null;
            }
            return mLstBundle[index];
        }
    }
}
