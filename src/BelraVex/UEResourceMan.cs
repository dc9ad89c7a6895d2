using System;
using System.Collections.Generic;
using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// The resource module of the root: an asset name is served from a bundle when the bundle
    /// index holds it and the load type allows bundles, otherwise from Resources, where
    /// "Config&Language&global_text" is the resource "Config/Language/global_text".
    /// </summary>
    public class UEResourceMan
    {
        private UEDLCMan mDLCMan;
        private UEBundleLoadingMan mLoadingMan;
        private UEAssetLoadingMan mAssetLoadingMan;
        private Dictionary<string, UEAsset> mDicResAsset = new Dictionary<string, UEAsset>();
        private List<AssetCallBack> mLstResCallBack = new List<AssetCallBack>();
        private List<string> mLstDelKey = new List<string>();

        public UEResourceMan()
        {
            LoadingLevel = RESOURCE_LOADING_LEVEL.NORMAL;
        }

        public UEDLCMan DLCMan { get { return mDLCMan; } }

        public UEBundleLoadingMan LoadingMan { get { return mLoadingMan; } }

        public UEAssetLoadingMan AssetLoadingMan { get { return mAssetLoadingMan; } }

        public RESOURCE_LOADING_LEVEL LoadingLevel { get; private set; }

        public void SetLoadingLevel(RESOURCE_LOADING_LEVEL level)
        {
            LoadingLevel = level;
        }

        public string GetDebugLoadLevelInfo()
        {
            return "load level: " + LoadingLevel + " load type: " + BelraVexRoot.ResLoadType;
        }

        public void Start()
        {
            mLoadingMan = new UEBundleLoadingMan();
            mAssetLoadingMan = new UEAssetLoadingMan();
            mDLCMan = new UEDLCMan();
            if (!BelraVexRoot.LoadFromResource)
            {
                mDLCMan.Start();
            }
        }

        public void Update()
        {
            mLoadingMan.Update();
            mAssetLoadingMan.Update();
            mDLCMan.Update();
            UpdateResCallBack();
        }

        public void Release()
        {
            mLstResCallBack.Clear();
            Dictionary<string, UEAsset>.Enumerator iter = mDicResAsset.GetEnumerator();
            while (iter.MoveNext())
            {
                iter.Current.Value.Release();
            }
            mDicResAsset.Clear();
            mAssetLoadingMan.Release();
            mLoadingMan.Release();
            mDLCMan.Release();
        }

        /// <summary>
        /// A scene loaded from a bundle lets its bundle go once it is entered.
        /// </summary>
        public void OnEnterScene()
        {
            if (!BelraVexRoot.LoadFromResource)
            {
                mDLCMan.SceneAssetMan.OnSceneLevelLoaded();
            }
        }

        /// <summary>
        /// Frees the resource assets that nobody holds, then lets the bundle side do the same.
        /// </summary>
        public void OnLeaveScene(bool skip)
        {
            if (skip)
            {
                return;
            }
            Dictionary<string, UEAsset>.Enumerator iter = mDicResAsset.GetEnumerator();
            while (iter.MoveNext())
            {
                if (iter.Current.Value.CanRelease(true, LoadingLevel))
                {
                    mLstDelKey.Add(iter.Current.Key);
                }
            }
            for (int i = 0; i < mLstDelKey.Count; i++)
            {
                mDicResAsset[mLstDelKey[i]].Release();
                mDicResAsset.Remove(mLstDelKey[i]);
            }
            mLstDelKey.Clear();
            mDLCMan.OnLeaveScene(skip);
        }

        /// <summary>
        /// New bundle loads start only while fewer than count bundles and assets are loading.
        /// </summary>
        public bool CanLoadBundleByCount(int count)
        {
            return mLoadingMan.GetDownLoadingCount() + mAssetLoadingMan.GetDownLoadingCount() < count;
        }

        public bool HasAsset(string assetname)
        {
            if (string.IsNullOrEmpty(assetname))
            {
                return false;
            }
            if (FromBundle(assetname) || mDicResAsset.ContainsKey(assetname))
            {
                return true;
            }
            return BelraVexRoot.ResLoadType != RES_LOAD_TYPE.RESLOAD_FROM_BUNDLE && null != Resources.Load(GetResourcePath(assetname));
        }

        /// <summary>
        /// Returns the asset at once and takes a reference on it, or null when no file holds it or
        /// its bundle is not loaded yet.
        /// </summary>
        public object GetAsset(string assetname)
        {
            if (string.IsNullOrEmpty(assetname))
            {
                return null;
            }
            if (FromBundle(assetname) || BelraVexRoot.ResLoadType == RES_LOAD_TYPE.RESLOAD_FROM_BUNDLE)
            {
                return mDLCMan.CompressedAssetMan.GetAssetInTime(assetname);
            }
            UEAsset asset = LoadResAsset(assetname, ASSET_STAY_TYPE.USE_LIFE);
            if (asset == null)
            {
                return null;
            }
            return asset.GetAsset(false);
        }

        /// <summary>
        /// The callback gets the asset, or null when it cannot be loaded: a resource asset on the
        /// next Update (at once with SYNC), a bundle asset once its bundle is loaded.
        /// </summary>
        public bool GetAsset(string assetname, Action<string, object> callback, LOADPRIORITY priority = LOADPRIORITY.NORMAL, ASSET_STAY_TYPE staytype = ASSET_STAY_TYPE.USE_LIFE, LOAD_ASYNC async = LOAD_ASYNC.ASYNC)
        {
            if (string.IsNullOrEmpty(assetname))
            {
                return false;
            }
            if (FromBundle(assetname) || BelraVexRoot.ResLoadType == RES_LOAD_TYPE.RESLOAD_FROM_BUNDLE)
            {
                return mDLCMan.CompressedAssetMan.GetAsset(assetname, callback, staytype, priority, async);
            }
            if (async == LOAD_ASYNC.SYNC)
            {
                UEAsset asset = LoadResAsset(assetname, staytype);
                if (callback != null)
                {
                    callback(assetname, asset == null ? null : asset.GetAsset(false));
                }
                return asset != null;
            }
            AssetCallBack awaiting = new AssetCallBack();
            awaiting.AssetName = assetname;
            awaiting.Callback = callback;
            awaiting.Priority = priority;
            awaiting.StayType = staytype;
            awaiting.AsyncType = async;
            mLstResCallBack.Add(awaiting);
            return true;
        }

        /// <summary>
        /// Loads the asset into the cache without keeping a reference unless a callback takes it.
        /// </summary>
        public bool PreloadAsset(string assetname, Action<string, object> callback = null, LOADPRIORITY priority = LOADPRIORITY.NORMAL, ASSET_STAY_TYPE staytype = ASSET_STAY_TYPE.USE_LIFE)
        {
            if (callback != null)
            {
                return GetAsset(assetname, callback, priority, staytype, LOAD_ASYNC.ASYNC);
            }
            if (FromBundle(assetname) || BelraVexRoot.ResLoadType == RES_LOAD_TYPE.RESLOAD_FROM_BUNDLE)
            {
                return mDLCMan.CompressedAssetMan.GetAsset(assetname, null, staytype, priority, LOAD_ASYNC.ASYNC);
            }
            return null != LoadResAsset(assetname, staytype);
        }

        /// <summary>
        /// Gives back one reference; with removeindic an asset nobody holds leaves the cache.
        /// </summary>
        public void ReleaseAsset(string assetname, bool removeindic = false)
        {
            if (string.IsNullOrEmpty(assetname))
            {
                return;
            }
            UEAsset asset;
            if (mDicResAsset.TryGetValue(assetname, out asset))
            {
                asset.ReleaseAssetReference();
                if (removeindic && asset.Reference <= 0 && asset.AssetStayType != ASSET_STAY_TYPE.GAME_LIFE)
                {
                    asset.Release();
                    mDicResAsset.Remove(assetname);
                }
                return;
            }
            mDLCMan.CompressedAssetMan.ReleaseAssetReference(assetname, removeindic);
        }

        /// <summary>
        /// Stops a callback from being called for a load still waiting.
        /// </summary>
        public bool ReleaseAssetCallback(string assetname, Action<string, object> callback)
        {
            bool found = false;
            for (int i = 0; i < mLstResCallBack.Count; i++)
            {
                if (mLstResCallBack[i].AssetName == assetname)
                {
                    mLstResCallBack[i].ReleaseCallBack(callback);
                    found = true;
                }
            }
            if (mDLCMan.CompressedAssetMan.ReleaseAssetCallback(assetname, callback))
            {
                found = true;
            }
            return found;
        }

        /// <summary>
        /// An engine object straight from Resources, not cached or counted.
        /// </summary>
        public UnityEngine.Object GetObjectInResources(string assetname)
        {
            if (string.IsNullOrEmpty(assetname))
            {
                return null;
            }
            return Resources.Load(GetResourcePath(assetname));
        }

        private bool FromBundle(string assetname)
        {
            return !BelraVexRoot.LoadFromResource && mDLCMan.HasAsset(assetname);
        }

        private static string GetResourcePath(string assetname)
        {
            return assetname.Replace(BelraVexFileUtil.NAME_SEPARATOR, '/');
        }

        private UEAsset LoadResAsset(string assetname, ASSET_STAY_TYPE staytype)
        {
            UEAsset asset;
            if (!mDicResAsset.TryGetValue(assetname, out asset))
            {
                UnityEngine.Object obj = Resources.Load(GetResourcePath(assetname));
                if (obj == null)
                {
                    UELogMan.LogWarning("cant find asset in resources: " + assetname);
                    return null;
                }
                asset = new UEAsset(assetname, obj);
                if (asset.Asset == null)
                {
                    UELogMan.LogError("load asset error: " + assetname);
                    return null;
                }
                mDicResAsset.Add(assetname, asset);
            }
            asset.SetStayType(staytype);
            return asset;
        }

        private void UpdateResCallBack()
        {
            if (mLstResCallBack.Count == 0)
            {
                return;
            }
            List<AssetCallBack> lst = new List<AssetCallBack>(mLstResCallBack);
            mLstResCallBack.Clear();
            for (int i = 0; i < lst.Count; i++)
            {
                UEAsset asset = LoadResAsset(lst[i].AssetName, lst[i].StayType);
                if (lst[i].Callback != null)
                {
                    lst[i].Callback(lst[i].AssetName, asset == null ? null : asset.GetAsset(false));
                }
            }
        }
    }
}
