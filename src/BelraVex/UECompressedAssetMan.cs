/*
 * Serves asset requests from compressed bundles in one of three ways: from cached assets, by
 * attaching the caller to a load already in flight, or by queuing a bundle load and waiting for
 * it. A queued bundle sits in mDicLoadingBundle while the loading manager fetches it. The matching
 * completion handler then removes it, attaches the AssetBundle, and hands pending callbacks on to
 * asset loading; on failure it answers each callback with null. Preloading and init loading pull
 * every file of the bundle into mDicAsset and then release the bundle, and init loading also
 * counts down the parent's InitBundleCount.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BelraVex
{
    public class UECompressedAssetMan : UEAssetMan
    {
        public UECompressedAssetMan(UEDLCMan parent)
            : base(parent)
        {

        }

        internal UEAssetLoading GetAssetLoading(string assetname)
        {
            return BelraVexRoot.ResMgrImp.AssetLoadingMan.GetLoadAsset(assetname);
        }

        /// <summary>
        /// Tries in order: an asset already loaded (the callback runs at once with it), an asset
        /// load already queued (its callback and stay type are replaced), a loaded bundle (an asset
        /// load is queued), and a loading bundle (the callback waits on it). Only when none applies
        /// is a bundle load queued. Returns false only for an empty name or an asset with no
        /// bundle, and in the latter case the callback still receives null.
        /// </summary>
        internal override bool GetAsset(string name, Action<string, System.Object> callback, ASSET_STAY_TYPE staytype = ASSET_STAY_TYPE.USE_LIFE, LOADPRIORITY priority = LOADPRIORITY.NORMAL, LOAD_ASYNC async = LOAD_ASYNC.ASYNC)
        {
            if (string.IsNullOrEmpty(name))
            {
                return false;
            }

            if (HasAssetLoaded(name))//已有的
            {
                UEAsset ass = mDicAsset[name];
                ass.SetStayType(staytype);
                if (callback != null)
                {
                    callback(name, ass.GetAsset());
                }
                return true;
            }

            UEAssetLoading loading = GetAssetLoading(name);
            if (loading != null)
            {
                loading.ResetCallBackAndStayType(callback, staytype);
                return true;
            }
            UEBundle bundle = GetBundle(name);
            if (bundle == null)
            {
                if (callback != null)
                {
                    callback(name, null);
                }
                UELogMan.LogError("cant find bundle of asset: " + name);
                return false;
            }

            // Sets how long the bundle may stay before delayed unloading, on every path that
            // reaches a bundle.
            bundle.MaxStayTime = UnLoadBundleDelayTime;

            if (InLoadedDic(bundle.BundleName))
            {
                UEAssetLoadParam param = new UEAssetLoadParam();
                param.Name = name;
                param.Bundle = bundle;
                param.AssetMan = this;
                param.CallAction = callback;
                param.Priority = priority;
                param.StayType = staytype;
                param.AsyncType = async;
                BelraVexRoot.ResMgrImp.AssetLoadingMan.LoadAsset(param);
                return true;
            }
            // The callback is stored on the bundle so OnLoadBundle, or the error path, can answer
            // it once the bundle arrives.
            bundle.AddAssetCallBack(name, callback, null, priority, staytype, async);

            if (InLoadingBundle(bundle.BundleName))
            {
                return true;
            }
            UEBundleLoadParam loadparam = new UEBundleLoadParam();
            loadparam.Name = bundle.BundleName;
            // OnLoadBundle finds the finished bundle through mDicLoadingBundle, so the entry is
            // added right after queuing.
            loadparam.CallAction = OnLoadBundle;
            loadparam.Priority = priority;

            BelraVexRoot.ResMgrImp.LoadingMan.AddLoader(loadparam);
            mDicLoadingBundle.Add(bundle.BundleName, bundle);

            return true;
        }

        /// <summary>
        /// Returns false only for an unknown bundle name; a bundle that is loaded or loading counts
        /// as success and is not queued again. No priority is set, so the struct's default priority
        /// value applies.
        /// </summary>
        internal bool PreloadBundleAssets(string bundleName)
        {
            UEBundle bundle = GetBundleByBundleName(bundleName);
            if (bundle == null)
            {
                return false;
            }
            if (bundle.IsLoaded)
            {
                return true;
            }
            if (InLoadingBundle(bundleName))
            {
                return true;
            }
            UEBundleLoadParam loadparam = new UEBundleLoadParam();
            loadparam.Name = bundle.BundleName;
            loadparam.CallAction = OnPreLoadBundleAssets;
            BelraVexRoot.ResMgrImp.LoadingMan.AddLoader(loadparam);
            mDicLoadingBundle.Add(bundle.BundleName, bundle);

            return true;
        }

        void OnPreLoadBundleAssets(string name, UEBundleLoading loading)
        {
            UEBundle bundle = GetLoadingBundle(name);
            if (bundle == null)
            {
                return;
            }
            // On failure every waiting callback gets null and the bundle leaves the loading map.
            if (loading == null || !loading.IsDone)
            {
                UELogMan.LogError("load bundle error: www is null! " + name);
                SendLoadBundleErrorCallBack(bundle);
                ReleaseInLoadBundleError(bundle);
                return;
            }
            bundle.SetAssetBundle(loading.GetAssetBundle());
            mDicLoadingBundle.Remove(name);

            // Every file in the bundle that is not cached yet is loaded and cached with the
            // SCENE_LIEF stay type before the waiting callbacks are served.
            List<string>.Enumerator it = bundle.SetFile.GetEnumerator();
            while (it.MoveNext())
            {
                if (mDicAsset.ContainsKey(it.Current))
                    continue;
                UnityEngine.Object asset = bundle.LoadAsset(it.Current);
                if (null != asset)
                {
                    UEAsset uea = new UEAsset(it.Current, asset);
                    uea.SetStayType(ASSET_STAY_TYPE.SCENE_LIEF);
                    mDicAsset.Add(it.Current, uea);
                }
            }

            for (int i = 0; i < bundle.LstCallBack.Count; i++)
            {
                LoadAsset(bundle.LstCallBack[i].AssetName, bundle.LstCallBack[i].Callback, mParent.LoadAsync, bundle);
            }
            bundle.LstCallBack.Clear();
            // The bundle is released after its assets have been copied into mDicAsset and its
            // callbacks handed to LoadAsset.
            bundle.Release();
        }

        /// <summary>
        /// Same guard order as PreloadBundleAssets, but completion goes to OnLoadInitBundle, which
        /// decrements the parent's InitBundleCount.
        /// </summary>
        internal bool LoadInitBundle(string bundlename)
        {
            UEBundle bundle = GetBundleByBundleName(bundlename);
            if (bundle == null)
            {
                return false;
            }
            if (bundle.IsLoaded)
            {
                return true;
            }
            if (InLoadingBundle(bundlename))
            {
                return true;
            }
            UEBundleLoadParam loadparam = new UEBundleLoadParam();
            loadparam.Name = bundle.BundleName;
            loadparam.CallAction = OnLoadInitBundle;
            BelraVexRoot.ResMgrImp.LoadingMan.AddLoader(loadparam);
            mDicLoadingBundle.Add(bundle.BundleName, bundle);

            return true;
        }

        protected void OnLoadInitBundle(string name, UEBundleLoading loading)
        {
            UEBundle bundle = GetLoadingBundle(name);
            if (bundle == null)
            {
                UELogMan.LogError("load bundle error: cant find uebundle in game! " + name);
                return;
            }
            // On the early returns above and here InitBundleCount is left unchanged; only the two
            // success paths below decrement it.
            if (loading == null || !loading.IsDone)
            {
                UELogMan.LogError("load bundle error: www is null! " + name);
                SendLoadBundleErrorCallBack(bundle);
                ReleaseInLoadBundleError(bundle);
                return;
            }
            bundle.SetAssetBundle(loading.GetAssetBundle());

            mDicLoadingBundle.Remove(name);

            // Bundles in either of these states keep their AssetBundle, since Release is not
            // called; they load no assets and only count down InitBundleCount.
            if (bundle.BundleState == BUNDLE_STATE.NOT_UNLOAD_DEPENDENT_PACKAGE ||
                bundle.BundleState == BUNDLE_STATE.NOT_UNLOAD_AND_LOADASSET_DEPENDENT_PACKAGE)
            {
                mParent.InitBundleCount--;
                return;
            }

            for (int i = 0; i < bundle.SetFile.Count; i++)
            {
                string setfile = bundle.SetFile[i];
                if (mDicAsset.ContainsKey(setfile))
                {
                    continue;
                }
                UnityEngine.Object asset = bundle.LoadAsset(setfile);
                if (null != asset)
                {
                    UEAsset uea = new UEAsset(setfile, asset);
                    // Cached assets take the bundle's own stay type, while the preload path forces
                    // SCENE_LIEF.
                    uea.SetStayType(bundle.StayType);
                    mDicAsset.Add(setfile, uea);

                    if (UEPlatform.Platform.ShowLoadDebugLog)
                    {
                        UELogMan.LogMsg("OnInitAsset: " + setfile + " bundle:" + bundle.BundleName);
                    }
                }
            }
            bundle.Release();
            mParent.InitBundleCount--;
        }

        /// <summary>
        /// Removes the callback from a queued asset load when AssetLoadingMan holds one, otherwise
        /// from the loading bundle that owns the asset; returns false when neither is found.
        /// </summary>
        internal override bool ReleaseAssetCallback(string assetname, Action<string, System.Object> func)
        {
            if(BelraVexRoot.ResMgrImp.AssetLoadingMan.ReleaseAssetCallback(assetname, func))
            {
                return true;
            }
            UEBundle bundle = GetLoadingBundleByAssetName(assetname);
            if (bundle == null)
            {
                return false;
            }
            bundle.ReleaseAssetCallBack(assetname, func);
            return true;
        }

        //加载完bundle调用
        protected void OnLoadBundle(string name, UEBundleLoading loading)
        {
            UEBundle bundle = GetLoadingBundle(name);
            if (bundle == null)
            {
                UELogMan.LogError("onloadbundle but not in loading map! " + name);
                return;
            }

            // The result of SetAssetBundle decides success here; false answers every waiting
            // callback with null and drops the bundle from loading.
            if (!bundle.SetAssetBundle(loading.GetAssetBundle()))
            {
                SendLoadBundleErrorCallBack(bundle);
                ReleaseInLoadBundleError(bundle);
                return;
            }
            mDicLoadingBundle.Remove(name);

            // A bundle already in mDicBundle is logged and left as is, and the pending asset loads
            // still run.
            if (mDicBundle.ContainsKey(name))
            {
                UELogMan.LogError("add bundle error: " + name);
            }
            else
            {
                mDicBundle.Add(name, bundle);
            }
            AsyncLoadAsset(bundle);
        }

        void SendLoadBundleErrorCallBack(UEBundle bundle)
        {
            if (bundle == null || bundle.LstCallBack == null)
            {
                return;
            }
            for (int i = 0; i < bundle.LstCallBack.Count; i++)
            {
                AssetCallBack ac = bundle.LstCallBack[i];
                if (ac.Callback != null)
                {
                    ac.Callback(ac.AssetName, null);
                    // Clearing each callback after its call, and then the list, gives each waiting
                    // caller the null answer only once.
                    ac.Callback = null;
                }
            }
            bundle.LstCallBack.Clear();
        }

        /// <summary>
        /// Hands each pending callback to LoadAsset with the parent's async setting; the list is
        /// not cleared here.
        /// </summary>
        protected void LoadAssetFromBundle(UEBundle bundle)
        {
            for (int i = 0; i < bundle.LstCallBack.Count; i++)
            {
                LoadAsset(bundle.LstCallBack[i].AssetName, bundle.LstCallBack[i].Callback, mParent.LoadAsync, bundle);
            }
        }
    }
}
