/*
 * Tracks assets and asset bundles in four dictionaries, each keyed by name: loaded assets, assets
 * still loading, loaded bundles and bundles still loading. GetAssetInTime fetches an asset
 * synchronously, loading it from its owning bundle and registering both the asset and the bundle.
 * AsyncLoadAsset drains a bundle's pending callbacks, answering assets already loaded at once and
 * queuing the rest with the root's asset loading manager. Update periodically trims loaded assets
 * once their count passes a threshold, and unloads at most one idle bundle per call. Release tears
 * everything down, while OnLeaveScene force-releases assets and unloads every bundle that reports
 * it can unload.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LoadPriority = BelraVex.LOADPRIORITY;

namespace BelraVex
{
	public class UEAssetMan
	{
		/// <summary>
		/// Owning DLC manager, used to resolve bundle objects by bundle name or by asset name.
		/// </summary>
		protected UEDLCMan mParent;
		/// <summary>
		/// Time.realtimeSinceStartup of the last trim check in UpdateAsset; 0 means no check has
		/// started yet.
		/// </summary>
		protected float mLastClearTime;
		protected float mUnLoadBundleTime;

		/// <summary>
		/// Loaded assets by asset name; AddAsset and the synchronous branch of LoadAsset fill it,
		/// and ReleaseAsset prunes it.
		/// </summary>
		protected Dictionary<string, UEAsset>	mDicAsset = new Dictionary<string, UEAsset>();
		/// <summary>
		/// Assets whose asynchronous load LoadAsset started, each holding its pending callbacks;
		/// ReleaseAssetCallback removes callbacks from here.
		/// </summary>
		protected Dictionary<string, UEAsset>   mDicLoadingAsset = new Dictionary<string, UEAsset>();
		/// <summary>
		/// Loaded bundles; UnLoadBundle and OnLeaveScene remove entries that report CanUnLoad.
		/// </summary>
		protected Dictionary<string, UEBundle>	mDicBundle = new Dictionary<string, UEBundle>();
		protected Dictionary<string, UEBundle>	mDicLoadingBundle = new Dictionary<string, UEBundle>();
		/// <summary>
		/// Scratch list of keys to remove once enumeration of mDicAsset ends, because a Dictionary
		/// cannot be changed while it is being enumerated; it is emptied after each use.
		/// </summary>
		protected List<string>	mLstDelKey = new List<string>();
        /// <summary>
        /// Same role as mLstDelKey, for bundle keys in OnLeaveScene.
        /// </summary>
        private List<string> mLstDelBundleKey = new List<string>();
		
		public UEAssetMan(UEDLCMan parent)
		{
			mParent = parent;
			// Defaults: GetAssetInTime gives bundles a 180 second MaxStayTime, and every 40
			// seconds UpdateAsset trims assets if more than 1300 are loaded.
			UnLoadBundleDelayTime = 180.0f;
			MaxAssetReleaseCount = 1300.0f;
			ReleaseAssetTime = 40.0f;
		}

		public float MaxAssetReleaseCount { get; set; }
        protected float ReleaseAssetTime { get; set; }
		public float UnLoadBundleDelayTime { get; set; }
		public Dictionary<string, UEAsset> DicAsset { get { return mDicAsset; } }
		public Dictionary<string, UEAsset> DicLoadingAsset { get { return mDicLoadingAsset; } }

        public int GetLoadedBundleCount()
        {
            return mDicBundle.Count;
        }
        /// <summary>
        /// Builds a new list on each call holding the loaded assets with a positive reference
        /// count, in dictionary enumeration order.
        /// </summary>
        public List<UEAsset> GetRefAssetLst()
        {
            List<UEAsset> list = new List<UEAsset>();
            Dictionary<string, UEAsset>.Enumerator iter = mDicAsset.GetEnumerator();
            while (iter.MoveNext())
            {
                var pair = iter.Current;
                if (pair.Value.Reference > 0)
                    list.Add(iter.Current.Value);
            }
            return list;
        }

        /// <summary>
        /// Builds a new list of the loaded assets whose stay type is GAME_LIFE.
        /// </summary>
        internal List<UEAsset> GetStayAssetLst()
        {
            List<UEAsset> list = new List<UEAsset>();
            Dictionary<string, UEAsset>.Enumerator iter = mDicAsset.GetEnumerator();
            while (iter.MoveNext())
            {
                var pair = iter.Current;
                if (pair.Value.AssetStayType == ASSET_STAY_TYPE.GAME_LIFE)
                    list.Add(iter.Current.Value);
            }
            return list;
        }

		/// <summary>
		/// This implementation loads nothing and returns false; it is virtual so that a subclass
		/// can override it.
		/// </summary>
		internal virtual bool GetAsset( string name, System.Action<string,System.Object> callback, ASSET_STAY_TYPE staytype = ASSET_STAY_TYPE.USE_LIFE, LoadPriority priority = LoadPriority.NORMAL, LOAD_ASYNC async = LOAD_ASYNC.ASYNC )
		{
			return false;
		}

		/// <summary>
		/// Releases the loading bundles and the loaded bundles with Release(true), then the loading
		/// assets and the loaded assets, clearing each dictionary only after its loop so the
		/// enumerator stays valid. Finally it asks Unity to unload assets that are no longer
		/// referenced.
		/// </summary>
		internal virtual void Release()
		{
			Dictionary<string, UEBundle>.Enumerator bundleloadingiter = mDicLoadingBundle.GetEnumerator();
			KeyValuePair<string, UEBundle> pair;
			while( bundleloadingiter.MoveNext() )
			{
				pair = bundleloadingiter.Current;
				pair.Value.Release(true);
			}
			mDicLoadingBundle.Clear();

			bundleloadingiter = mDicBundle.GetEnumerator();
			KeyValuePair<string,UEBundle> bundlepair;
			while( bundleloadingiter.MoveNext() )
			{
				bundlepair = bundleloadingiter.Current;
				bundlepair.Value.Release(true);
			}
			mDicBundle.Clear();

			Dictionary<string, UEAsset>.Enumerator	iter = mDicLoadingAsset.GetEnumerator();
			while( iter.MoveNext() )
			{
				KeyValuePair<string,UEAsset> assetpair =iter.Current;
				assetpair.Value.Release();
			}
			mDicLoadingAsset.Clear();

			iter = mDicAsset.GetEnumerator();
			while( iter.MoveNext() )
			{
				iter.Current.Value.Release();
			}
			mDicAsset.Clear();
			Resources.UnloadUnusedAssets();
		}

		internal bool HasAssetInLoadedDic( string assetname )
		{
			return mDicAsset.ContainsKey(assetname);
		}

		/// <summary>
		/// A null or empty name returns null without consulting the parent's bundle map.
		/// </summary>
		internal UEBundle GetBundleByBundleName(string bundlename)
		{
			if (string.IsNullOrEmpty(bundlename))
				return null;
			return mParent.BundleMap.GetBundle( bundlename );
		}

		internal UEBundle GetBundle( string assetname )
		{
			if (string.IsNullOrEmpty(assetname))
				return null;
			return mParent.GetBundleByAssetName( assetname );
		}

		/// <summary>
		/// Bundles that are not in the loaded dictionary are ignored. Otherwise it drops the
		/// reference keyed by the bundle name's hash, unloads the bundle with allasset passed
		/// through, and forgets it.
		/// </summary>
		internal void UnloadBundle(string bundlename, bool allasset = false )
		{
			UEBundle bundle = GetLoadedBundle(bundlename);
			if( bundle == null )
				return;
			bundle.ReleaseAssetReference( bundlename, bundlename.GetHashCode() );
			bundle.UnloadBundle( allasset );
			mDicBundle.Remove( bundle.BundleName );
		}
		
		/// <summary>
		/// Only assets in mDicLoadingAsset can lose a callback; for any other name this returns
		/// false.
		/// </summary>
		internal virtual bool ReleaseAssetCallback( string assetname, System.Action<string,System.Object> func)
		{
			UEAsset asset = null;
			if(mDicLoadingAsset.TryGetValue( assetname, out asset ) ){
				asset.DelCallBack(func);
				return true;
			}
			return false;
		}

		public UEAsset GetLoadedAsset(string assetname)
		{
			UEAsset asset;
			mDicAsset.TryGetValue( assetname, out asset );
			return asset;
		}
		public UEAsset GetLoadingAsset(string assetname)
		{
			UEAsset assset;
			mDicLoadingAsset.TryGetValue(assetname, out assset);
			return assset;
		}
		public virtual bool HasAssetLoaded( string assetname )
		{
			return mDicAsset.ContainsKey ( assetname );
		}

		public bool InLoadedDic(string bundlename)
		{
			return mDicBundle.ContainsKey(bundlename);
		}

		public bool InLoadingBundle( string bundlename )
		{
			return mDicLoadingBundle.ContainsKey(bundlename);
		}

		/// <summary>
		/// Resolves the bundle that owns the asset and returns it only if that bundle is in the
		/// loaded dictionary; GetLoadingBundleByAssetName does the same against the loading
		/// dictionary.
		/// </summary>
		public UEBundle GetLoadedBundleByAssetName(string assetname)
		{
			UEBundle bundle = GetBundle(assetname);
			if (bundle == null)
				return null;
			if (mDicBundle.ContainsKey(bundle.BundleName) == false)
				return null;
			return bundle;
		}

		public UEBundle GetLoadingBundleByAssetName(string assetname)
		{
			UEBundle bundle = GetBundle(assetname);
			if (bundle == null)
				return null;
			if (mDicLoadingBundle.ContainsKey(bundle.BundleName) == false)
				return null;
			return bundle;
		}

		public UEBundle GetLoadedBundle(string bundlename)
		{
			UEBundle bundle;
			mDicBundle.TryGetValue(bundlename, out bundle);
			return bundle;
		}

		public UEBundle GetLoadingBundle(string bundlename)
		{
			UEBundle bundle;
			mDicLoadingBundle.TryGetValue(bundlename, out bundle);
			return bundle;
		}

		/// <summary>
		/// Registers whatever the parent's map returns for the name, which can be null. A second
		/// add for the same name is logged and ignored.
		/// </summary>
		internal void AddLoadingBundle(string bundlename)
		{
			if (mDicLoadingBundle.ContainsKey(bundlename) == false)
			{
				mDicLoadingBundle.Add(bundlename, GetBundleByBundleName(bundlename));
			}
			else
			{
				UELogMan.LogError("add loading bundle double: " + bundlename, LoggerFile.LF_DEFAULT);
			}
		}

		/// <summary>
		/// Null bundles and bundles already registered are ignored, so repeated calls change
		/// nothing.
		/// </summary>
		internal void AddLoadedBundle(UEBundle bundle)
		{
			if (bundle == null)
				return;
			if (mDicBundle.ContainsKey(bundle.BundleName))
				return;
			mDicBundle.Add(bundle.BundleName, bundle);
		}
		/// <summary>
		/// Returns null when the Unity object is null, and the loading jobs turn that into a null
		/// callback. For a name that is already loaded, the existing entry is returned and the new
		/// object is not stored.
		/// </summary>
		internal virtual UEAsset AddAsset(string assetname, UnityEngine.Object asset)
		{
			if (null == asset)
				return null;
			if (mDicAsset.ContainsKey(assetname))
			{
				return mDicAsset[assetname];
			}
			UEAsset assetobj = new UEAsset(assetname, asset);
			mDicAsset.Add(assetname, assetobj);

			return assetobj;
		}

		/// <summary>
		/// Synchronous fetch. An asset that is already loaded is returned directly. Otherwise it
		/// finds the owning bundle, sets its MaxStayTime to UnLoadBundleDelayTime, and loads the
		/// asset from it; if that bundle is still loading, it returns null instead. On success the
		/// asset takes the bundle's stay type and the bundle is registered as loaded.
		/// </summary>
		internal object			GetAssetInTime( string assetname )
		{
			if (string.IsNullOrEmpty(assetname))
				return null;
			if (HasAssetLoaded(assetname))
			{
				return mDicAsset[assetname].GetAsset(false);
			}

			UEBundle bundle = GetBundle (assetname);
			if( bundle == null )
			{
				UELogMan.LogError("GetAssetInTime of get bundle error: "+ assetname, LoggerFile.LF_DEFAULT );
				return null;
			}
			bundle.MaxStayTime = UnLoadBundleDelayTime;
			if( InLoadingBundle(bundle.BundleName) )
			{
				UELogMan.LogMsg( "GetAssetInTime of get bundle error: is bundle in loading! bundlename: " + bundle.BundleName + " assetname: "+ assetname, LoggerFile.LF_DEFAULT );
				return null;
			}
			UnityEngine.Object asset = bundle.LoadAsset( assetname );
			if( null == asset )
			{
				UELogMan.LogMsg( "GetAssetInTime of get asset from bundle error! bundlename: " + bundle.BundleName + " assetname: "+ assetname, LoggerFile.LF_DEFAULT );
				return asset;
			}
			UEAsset assetobj = AddAsset ( assetname, asset );
			assetobj.SetStayType( bundle.StayType );
			AddLoadedBundle( bundle );
			return assetobj.GetAsset(false);
		}

		internal virtual void ReleaseBundleReference( string assetname, int hashcode)
		{
		}

		/// <summary>
		/// Returns whether the asset is loaded; the entry stays in mDicAsset either way.
		/// </summary>
		internal bool ReleaseAssetReference(string assetname, bool removeindic = false)
		{
			UEAsset asset;
			if (mDicAsset.TryGetValue(assetname, out asset))
            {
                asset.ReleaseAssetReference();
                return true;
            }
			return false;
		}

        /// <summary>
        /// Asks each loaded asset whether it may go, given forceOnlevel and the root's current
        /// loading level, releases those that agree and collects their keys. Entries are removed
        /// only after enumeration ends. If anything was removed and UnloadAsset is true, unused
        /// Unity assets are unloaded as well.
        /// </summary>
        protected virtual void ReleaseAsset(bool forceOnlevel = false, bool UnloadAsset = true)
        {
            RESOURCE_LOADING_LEVEL resourceLevel = BelraVexRoot.ResMgrImp.LoadingLevel;
            if (mDicAsset.Count > 0)
            {
                var pairs = mDicAsset.GetEnumerator();
                while (pairs.MoveNext())
                {
                    if(pairs.Current.Value.CanRelease(forceOnlevel, resourceLevel))
                    {
                        pairs.Current.Value.ReleaseAsset();
                        mLstDelKey.Add(pairs.Current.Key);
                    }
                }
                if (mLstDelKey.Count > 0)
                {
                    for (int i = 0; i < mLstDelKey.Count; i++)
                    {
                        mDicAsset[mLstDelKey[i]].Release();
                        mDicAsset.Remove(mLstDelKey[i]);
                    }
                    if(UnloadAsset)
						UEAsset.UnLoadUnUsedAssets();
                    mLstDelKey.Clear();
                }
            }
        }

		/// <summary>
		/// Drains the bundle's pending callback list. A name that is already loaded takes the
		/// waiting stay type and gets its callback at once; the callback is then nulled so it
		/// cannot fire twice. Other names become UEAssetLoadParam jobs on the root's loading
		/// manager, which merges duplicates by name. The list is cleared afterwards, and a null
		/// bundle returns false.
		/// </summary>
		internal bool AsyncLoadAsset( UEBundle bundle )
		{
			if (bundle == null)
				return false;
			for (int i = 0; i < bundle.LstCallBack.Count; ++i )
			{
				AssetCallBack awaiting = bundle.LstCallBack[i];
				if( mDicAsset.ContainsKey(awaiting.AssetName) )
				{
					mDicAsset[awaiting.AssetName].SetStayType(awaiting.StayType);
					if (awaiting.Callback != null)
					{
						awaiting.Callback(awaiting.AssetName, mDicAsset[awaiting.AssetName].GetAsset(false));
						awaiting.Callback = null;
					}
				}
				else
				{
					UEAssetLoadParam param;
					param = new UEAssetLoadParam();
					param.Bundle = bundle;
					param.AssetMan = this;
					param.Name = awaiting.AssetName;
					param.CallAction = awaiting.Callback;
					param.Priority = awaiting.Priority;
					param.StayType = awaiting.StayType;
					param.AsyncType = awaiting.AsyncType;
					BelraVexRoot.ResMgrImp.AssetLoadingMan.LoadAsset(param);
				}
			}
			bundle.LstCallBack.Clear();
			
			return true;
		}

		/// <summary>
		/// A name that is already loaded answers the callback right away. A synchronous load
		/// creates and registers the asset immediately. An asynchronous load starts the bundle
		/// request and parks a new UEAsset holding the callback in mDicLoadingAsset, where Add
		/// throws if the name is already present.
		/// </summary>
		protected bool LoadAsset( string assetname, System.Action<string,System.Object> callback, bool basync, UEBundle bundle )
		{
			if( bundle == null )
				return false;
			if( mDicAsset.ContainsKey(assetname) )
			{
				if( callback != null )
				{
					callback(assetname, mDicAsset[assetname].GetAsset(false) );
					callback = null;
				}
				return true;
			}
			UEAsset asset;
			if( basync == false){
				asset = new UEAsset ( assetname, bundle.LoadAsset(assetname) );
				// Add cannot collide here, because the ContainsKey check above returned false.
				mDicAsset.Add ( assetname, asset );
				if( callback != null )
				{
					callback(assetname, asset.GetAsset(false) );
					callback = null;
				}
				return true;
			}

			# region Loading Asset
			
			AssetBundleRequest request = bundle.LoadAssetAsync( assetname );
			if( request == null ){
				UELogMan.LogError( "load asset async error: "+assetname+ " bundlename: " + bundle.BundleName, LoggerFile.LF_DEFAULT );
				return false;
			}
			asset = new UEAsset( assetname, bundle );
			asset.AddCallBack( callback );
			mDicLoadingAsset.Add( assetname, asset );
			# endregion
			return true;
		}

		/// <summary>
		/// Releases assets with forceOnlevel set, then unloads every loaded bundle that reports
		/// CanUnLoad; UnLoadBundle, by contrast, removes only one bundle per call.
		/// </summary>
		internal virtual void OnLeaveScene( bool skip = false )
		{
			if (skip)
				return;
            ReleaseAsset(true);
            mLstDelBundleKey.Clear();
            var iter = mDicBundle.GetEnumerator();
            while (iter.MoveNext())
            {
                var pair = iter.Current;
                if (pair.Value.CanUnLoad())
                {
                    mLstDelBundleKey.Add(iter.Current.Key);
                }
            }
            if (mLstDelBundleKey.Count > 0)
            {
                for (int i = 0; i < mLstDelBundleKey.Count; i++)
                {
                    mDicBundle[mLstDelBundleKey[i]].UnloadBundle(false);
                    mDicBundle.Remove(mLstDelBundleKey[i]);
                }
                mLstDelBundleKey.Clear();
            }
		}
		
		internal virtual void Update()
		{
			UpdateAsset();
			UnLoadBundle();
        }

        /// <summary>
        /// Throttled trim: the first call stamps the time, and later calls act only after
        /// ReleaseAssetTime seconds of real time. For example, with a stamp at 100 s, a call at 139
        /// s returns, while one at 140 s restamps and, if more than MaxAssetReleaseCount assets are
        /// loaded, releases those allowed without forcing.
        /// </summary>
        private void UpdateAsset()
        {
            if (mLastClearTime == 0.0f)
                mLastClearTime = Time.realtimeSinceStartup;
            float since = Time.realtimeSinceStartup - mLastClearTime;
            if (since < ReleaseAssetTime)
                return;
            mLastClearTime = Time.realtimeSinceStartup;
            if (mDicAsset.Count > MaxAssetReleaseCount)
            {
                ReleaseAsset( false );
            }
        }

		/// <summary>
		/// Fully releases the bundle and removes it from the loading dictionary only; loaded
		/// bundles are left untouched.
		/// </summary>
		protected virtual void ReleaseInLoadBundleError( UEBundle bundle )
		{
			if (bundle == null)
				return;
			bundle.Release(true);
			mDicLoadingBundle.Remove(bundle.BundleName);
		}

	   /// <summary>
	   /// Releases the bundle with Release(false) and removes it; unlike UnloadBundle, it does not
	   /// drop an asset reference first.
	   /// </summary>
	   public void ReleaseBundleFromDic(string bundlename)
       {
		   UEBundle bundle = null;
		   mDicBundle.TryGetValue(bundlename, out bundle);
		   if (bundle == null)
			   return;
		   bundle.Release(false);
			mDicBundle.Remove( bundlename );            
        }

		/// <summary>
		/// Does nothing while the loading manager has jobs running, and UEAssetLoadingMan.Update in
		/// turn starts no job while the compressed asset manager has an unloadable bundle. Among
		/// bundles that report CanUnLoad, a later bundle replaces the current pick if its FreeTime
		/// is larger, or otherwise if its Priority is smaller. For example, A (FreeTime 5, Priority
		/// 2) followed by B (FreeTime 3, Priority 1) picks B. Only that one pick is unloaded per
		/// call.
		/// </summary>
		protected virtual void UnLoadBundle()
		{
			if (BelraVexRoot.ResMgr != null && BelraVexRoot.ResMgr.AssetLoadingMan != null && BelraVexRoot.ResMgr.AssetLoadingMan.HasAssetsLoading())
				return;
			// find bundle with out loading
            UEBundle freeautobundle = null;
            var iter = mDicBundle.GetEnumerator();
            while( iter.MoveNext() )
            {
                var pair = iter.Current;
                if (pair.Value.CanUnLoad())
                {
                    if (freeautobundle == null)
                        freeautobundle = iter.Current.Value;
                    else if (freeautobundle.FreeTime < iter.Current.Value.FreeTime)
                    {
                        freeautobundle = iter.Current.Value;
                    }else if (freeautobundle.Priority > iter.Current.Value.Priority)
                    {
                        freeautobundle = iter.Current.Value;
                    }
                }
            }
            if (freeautobundle != null)
            {
                mDicBundle.Remove(freeautobundle.BundleName);
                freeautobundle.UnloadBundle(false);
            }
		}

		internal bool HasUnloadBundle()
		{
			Dictionary<string, UEBundle>.Enumerator iter = mDicBundle.GetEnumerator();
			while( iter.MoveNext() )
			{
				if( iter.Current.Value.CanUnLoad() ){
					return true;
				}
			}
			return false;
		}

        /// <summary>
        /// Writes one line per loaded asset whose Unity object is non-null, giving its name,
        /// reference count, stay type and bundle name; a null file writes nothing.
        /// </summary>
        public void SaveLoadedAssets(UETextFile file)
        {
            if (file == null)
                return;
            var iter = mDicAsset.GetEnumerator();
            while (iter.MoveNext())
            {
                var pair = iter.Current;
                if (pair.Value.Asset == null)
                    continue;
                file.WriteLine(iter.Current.Value.AssetName + " ref: " + iter.Current.Value.Reference + " type: " + iter.Current.Value.AssetStayType + " bunle: " + iter.Current.Value.GetBundleName());
            }
        }
	}

	public class UECommonAssetMan : UEAssetMan
	{
		public	UECommonAssetMan(UEDLCMan parent)
			:base(parent)
		{
		}
		
		/// <summary>
		/// Returns false when the bundle map has no such bundle; otherwise it asks the bundle to
		/// preload and returns true.
		/// </summary>
		internal  bool PreloadBundle( string bundleName )
		{
			UEBundle bundle = GetBundleByBundleName( bundleName );
			if( bundle == null )
				return false;
			bundle.PreLoadBundle();
			return true;
		}
	}
}
