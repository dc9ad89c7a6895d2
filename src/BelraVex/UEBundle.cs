/*
 * Tracks one bundle of the bundle index: the asset names it holds, the callers waiting for it, the
 * references to assets taken from it, and the engine bundle once loaded. A bundle gets loaded in
 * one of two ways. PreLoadBundle queues a load with the shared loading manager and stores the
 * result through OnPreLoadBundle and SetAssetBundle. LoadScene reads the file at once. Assets are
 * then taken with LoadAsset or LoadAssetAsync. References, the pending request and an idle clock
 * decide in CanUnLoad when UnloadBundle or Release may drop it. Load/Save and LoadText/SaveText
 * persist the same fields as binary or as one field per line.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// One bundle of the bundle index: its name, the assets it holds, how long it stays loaded,
    /// the callbacks waiting for it, and the engine bundle once loaded.
    /// </summary>
    public class UEBundle
    {
        /// <summary>
        /// Asset names in the order they were added, never empty or repeated (AddFile guards this);
        /// Equal and Save depend on this order.
        /// </summary>
        private List<string> mSetFile = new List<string>();
        private List<AssetCallBack> mLstCallBack = new List<AssetCallBack>();
        /// <summary>
        /// One key per asset name and holder hash pair; being a set, adding the same pair twice
        /// counts once.
        /// </summary>
        private HashSet<long> mReferences = new HashSet<long>();
        /// <summary>
        /// Shared index from asset name to owning bundle, given by AddAssetDic; AddFile keeps
        /// writing into it afterwards.
        /// </summary>
        private Dictionary<string, UEBundle> mDicAssetName;
        private float mMaxStayTime;
        /// <summary>
        /// Realtime at which the idle clock started: when the last reference went, when the bundle
        /// was set, or when MaxStayTime was set.
        /// </summary>
        private float mFreeBeginTime;

        public UEBundle()
        {
            BundleName = string.Empty;
            Priority = LOADPRIORITY.NORMAL;
        }

        public UEBundle(string bundlename)
            : this()
        {
            BundleName = bundlename;
        }

        public string BundleName { get; set; }

        public ASSET_STAY_TYPE StayType { get; set; }

        public LOADPRIORITY Priority { get; set; }

        public BUNDLE_STATE BundleState { get; set; }

        public List<string> SetFile { get { return mSetFile; } }

        public List<AssetCallBack> LstCallBack { get { return mLstCallBack; } }

        public AssetBundle Bundle { get; private set; }

        /// <summary>
        /// The asset request running on this bundle; one at a time.
        /// </summary>
        public AssetBundleRequest Request { get; set; }

        public bool IsLoaded
        {
            get
            {
                return Bundle != null;
            }
        }

        /// <summary>
        /// Seconds an unreferenced bundle stays loaded; setting it restarts the idle clock.
        /// </summary>
        public float MaxStayTime
        {
            get
            {
                return mMaxStayTime;
            }
            set
            {
                mMaxStayTime = value;
                mFreeBeginTime = Time.realtimeSinceStartup;
            }
        }

        /// <summary>
        /// Seconds the bundle has been loaded without a reference.
        /// </summary>
        public float FreeTime
        {
            get
            {
                // While any reference is held the bundle counts as not idle, so CanUnLoad cannot
                // pass its time check.
                if (mReferences.Count > 0)
                {
                    return 0.0f;
                }
                return Time.realtimeSinceStartup - mFreeBeginTime;
            }
        }

        public int GetReferenceCount()
        {
            return mReferences.Count;
        }

        public bool HasAsset(string assetname)
        {
            return mSetFile.Contains(assetname);
        }

        /// <summary>
        /// Adds the asset to the bundle and to the asset index the bundle was entered in.
        /// </summary>
        public void AddFile(string assetname)
        {
            // Skipping empty and repeated names keeps mSetFile free of duplicates even when a
            // loaded list holds repeats.
            if (string.IsNullOrEmpty(assetname) || mSetFile.Contains(assetname))
            {
                return;
            }
            mSetFile.Add(assetname);
            if (mDicAssetName != null)
            {
                // A later bundle holding the same asset name overwrites the index entry, so the
                // last one entered wins.
                mDicAssetName[assetname] = this;
            }
        }

        public void AddAssetDic(Dictionary<string, UEBundle> dic)
        {
            mDicAssetName = dic;
            for (int i = 0; i < mSetFile.Count; i++)
            {
                // Enters every asset already held, so the index stays whole whether assets are
                // added before or after this call.
                dic[mSetFile[i]] = this;
            }
        }

        public void AddAssetReference(string assetname, int hashcode)
        {
            mReferences.Add(GetReferenceKey(assetname, hashcode));
        }

        public void ReleaseAssetReference(string assetname, int hashcode)
        {
            // The clock restarts only when the last reference is removed, so FreeTime counts from
            // that moment; removing an unknown key changes nothing.
            if (mReferences.Remove(GetReferenceKey(assetname, hashcode)) && mReferences.Count == 0)
            {
                mFreeBeginTime = Time.realtimeSinceStartup;
            }
        }

        /// <summary>
        /// Queues a caller until the bundle is loaded; a second request for the same asset joins
        /// the first and may raise its priority and stay type.
        /// </summary>
        public void AddAssetCallBack(string assetname, Action<string, object> callback, Action scenecallback = null, LOADPRIORITY priority = LOADPRIORITY.NORMAL, ASSET_STAY_TYPE staytype = ASSET_STAY_TYPE.USE_LIFE, LOAD_ASYNC async = LOAD_ASYNC.ASYNC)
        {
            for (int i = 0; i < mLstCallBack.Count; i++)
            {
                AssetCallBack awaiting = mLstCallBack[i];
                if (awaiting.AssetName == assetname)
                {
                    if (callback != null)
                    {
                        // Removing before adding keeps a single copy of the delegate, so one
                        // caller asking twice is called once; the scene callback below is appended
                        // each time.
                        awaiting.Callback -= callback;
                        awaiting.Callback += callback;
                    }
                    if (scenecallback != null)
                    {
                        awaiting.SceneCallBack += scenecallback;
                    }
                    // Priority and stay type are only ever raised, compared by enum value; the
                    // async type of the first request is kept.
                    if (priority > awaiting.Priority)
                    {
                        awaiting.Priority = priority;
                    }
                    if (staytype > awaiting.StayType)
                    {
                        awaiting.StayType = staytype;
                    }
                    return;
                }
            }
            AssetCallBack ac = new AssetCallBack();
            ac.AssetName = assetname;
            ac.Callback = callback;
            ac.SceneCallBack = scenecallback;
            ac.Priority = priority;
            ac.StayType = staytype;
            ac.AsyncType = async;
            mLstCallBack.Add(ac);
        }

        public void ReleaseAssetCallBack(string assetname, Action<string, object> callback)
        {
            for (int i = 0; i < mLstCallBack.Count; i++)
            {
                if (mLstCallBack[i].AssetName == assetname)
                {
                    // Every waiting entry for that asset is asked to drop the callback.
                    mLstCallBack[i].ReleaseCallBack(callback);
                }
            }
        }

        public bool SetAssetBundle(AssetBundle bundle)
        {
            if (bundle == null)
            {
                UELogMan.LogError("set bundle error: bundle is null " + BundleName);
                return false;
            }
            Bundle = bundle;
            // Loading starts the idle clock, so a bundle that is never referenced becomes
            // unloadable MaxStayTime seconds after it is set.
            mFreeBeginTime = Time.realtimeSinceStartup;
            return true;
        }

        public UnityEngine.Object LoadAsset(string assetname)
        {
            if (Bundle == null)
            {
                return null;
            }
            return Bundle.LoadAsset(GetPathInBundle(assetname));
        }

        public AssetBundleRequest LoadAssetAsync(string assetname)
        {
            if (Bundle == null)
            {
                return null;
            }
            // The request is kept, and CanUnLoad refuses to unload while it is set; UnloadBundle
            // clears it.
            Request = Bundle.LoadAssetAsync(GetPathInBundle(assetname));
            return Request;
        }

        /// <summary>
        /// A scene bundle is opened at once; the result is null when its file cannot be read.
        /// </summary>
        public AssetBundle LoadScene(string assetname)
        {
            if (!IsLoaded)
            {
                SetAssetBundle(AssetBundle.LoadFromFile(UEWWWUtil.GetBundleFilePathForLoadFromFile(BundleName, false)));
            }
            return Bundle;
        }

        /// <summary>
        /// Starts loading the bundle itself, for its assets to be taken later.
        /// </summary>
        public void PreLoadBundle()
        {
            if (IsLoaded)
            {
                return;
            }
            // The loading manager gets the bundle's name and priority and reports back to
            // OnPreLoadBundle.
            UEBundleLoadParam param = new UEBundleLoadParam();
            param.Name = BundleName;
            param.Priority = Priority;
            param.CallAction = OnPreLoadBundle;
            BelraVexRoot.ResMgrImp.LoadingMan.AddLoader(param);
        }

        private void OnPreLoadBundle(string name, UEBundleLoading loading)
        {
            // A null or unfinished loading leaves the bundle unloaded, so a later PreLoadBundle
            // tries again.
            if (loading != null && loading.IsDone)
            {
                SetAssetBundle(loading.GetAssetBundle());
            }
        }

        /// <summary>
        /// Unloaded only when loaded, unreferenced, not kept for the game, and idle for
        /// MaxStayTime.
        /// </summary>
        public bool CanUnLoad()
        {
            // A reference or a running asset request keeps the bundle loaded whatever its idle
            // time.
            if (!IsLoaded || mReferences.Count > 0 || Request != null)
            {
                return false;
            }
            if (BundleState != BUNDLE_STATE.NORMAL || StayType == ASSET_STAY_TYPE.GAME_LIFE)
            {
                return false;
            }
            // Example: MaxStayTime 30, last reference released at realtime 100, so the bundle may
            // unload from 130 on.
            return FreeTime >= mMaxStayTime;
        }

        public void UnloadBundle(bool allasset)
        {
            if (Bundle != null)
            {
                // Unity's Unload(true) also destroys objects loaded from the bundle; Unload(false)
                // leaves them alive.
                Bundle.Unload(allasset);
                Bundle = null;
            }
            Request = null;
        }

        /// <summary>
        /// Drops the engine bundle; all also unloads the objects taken from it and forgets the
        /// waiting callbacks and references.
        /// </summary>
        public void Release(bool all = false)
        {
            UnloadBundle(all);
            if (all)
            {
                mLstCallBack.Clear();
                mReferences.Clear();
            }
        }

        public bool Equal(UEBundle other)
        {
            // Compares name, stay type, state and the asset list in order; priority, references
            // and load state are not compared.
            if (other == null || BundleName != other.BundleName || StayType != other.StayType || BundleState != other.BundleState)
            {
                return false;
            }
            if (mSetFile.Count != other.mSetFile.Count)
            {
                return false;
            }
            for (int i = 0; i < mSetFile.Count; i++)
            {
                if (mSetFile[i] != other.mSetFile[i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Name, stay type, priority, state, then the asset names.
        /// </summary>
        public bool Load(UEBinaryFile fs, uint version)
        {
            if (fs == null || fs.Reader == null)
            {
                return false;
            }
            // Fields are read in the order Save writes them; any change must be made to both.
            BundleName = EditSLBinary.LoadString(fs);
            StayType = (ASSET_STAY_TYPE)fs.Reader.ReadInt32();
            Priority = (LOADPRIORITY)fs.Reader.ReadInt32();
            BundleState = (BUNDLE_STATE)fs.Reader.ReadInt32();
            int count = fs.Reader.ReadInt32();
            // Cleared first so loading into a used object replaces its list instead of appending.
            mSetFile.Clear();
            for (int i = 0; i < count; i++)
            {
                // AddFile drops empty or repeated names, so the list can end up shorter than
                // count, though every string is still read.
                AddFile(EditSLBinary.LoadString(fs));
            }
            // A record whose name is empty reads through but reports failure.
            return !string.IsNullOrEmpty(BundleName);
        }

        public bool Save(UEBinaryFile fs)
        {
            if (fs == null || fs.Writer == null)
            {
                return false;
            }
            EditSLBinary.SaveString(fs, BundleName);
            fs.Writer.Write((int)StayType);
            fs.Writer.Write((int)Priority);
            fs.Writer.Write((int)BundleState);
            fs.Writer.Write(mSetFile.Count);
            for (int i = 0; i < mSetFile.Count; i++)
            {
                EditSLBinary.SaveString(fs, mSetFile[i]);
            }
            return true;
        }

        /// <summary>
        /// The same fields as Load, one a line.
        /// </summary>
        public bool LoadText(UETextFile fs, uint version)
        {
            if (fs == null || fs.Reader == null)
            {
                return false;
            }
            try
            {
                // ReadLine gives null at the end of the file, and int.Parse throws on null or
                // non-numeric text; the catch below then returns false, with the fields read so
                // far left set.
                BundleName = fs.Reader.ReadLine();
                StayType = (ASSET_STAY_TYPE)int.Parse(fs.Reader.ReadLine());
                Priority = (LOADPRIORITY)int.Parse(fs.Reader.ReadLine());
                BundleState = (BUNDLE_STATE)int.Parse(fs.Reader.ReadLine());
                int count = int.Parse(fs.Reader.ReadLine());
                mSetFile.Clear();
                for (int i = 0; i < count; i++)
                {
                    AddFile(fs.Reader.ReadLine());
                }
            }
            catch (Exception e)
            {
                UELogMan.LogException(e);
                return false;
            }
            return !string.IsNullOrEmpty(BundleName);
        }

        public bool SaveText(UETextFile fs)
        {
            if (fs == null || fs.Writer == null)
            {
                return false;
            }
            // Enums are written as their integer values, one per line, in the order LoadText reads
            // them.
            fs.Writer.WriteLine(BundleName);
            fs.Writer.WriteLine((int)StayType);
            fs.Writer.WriteLine((int)Priority);
            fs.Writer.WriteLine((int)BundleState);
            fs.Writer.WriteLine(mSetFile.Count);
            for (int i = 0; i < mSetFile.Count; i++)
            {
                fs.Writer.WriteLine(mSetFile[i]);
            }
            return true;
        }

        /// <summary>
        /// A bundle holds its assets by path: "Config&Language&global_text" is
        /// "Config/Language/global_text".
        /// </summary>
        private static string GetPathInBundle(string assetname)
        {
            return assetname.Replace(BelraVexFileUtil.NAME_SEPARATOR, '/');
        }

        /// <summary>
        /// The name's hash goes into the high 32 bits and the holder's hash into the low 32; the
        /// uint cast keeps a negative holder hash from filling the high half. Example: name hash 5
        /// and hashcode 7 give 0x0000000500000007. A null name gives 0 in the high half.
        /// </summary>
        private static long GetReferenceKey(string assetname, int hashcode)
        {
            long namehash = assetname == null ? 0 : assetname.GetHashCode();
            return (namehash << 32) ^ (uint)hashcode;
        }
    }
}
