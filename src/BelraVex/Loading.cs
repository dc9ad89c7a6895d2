/*
 * Queues and runs asset loads from asset bundles. Each UEAssetLoading is one job for one asset
 * name: it holds a bundle reference from construction until Release, starts a synchronous or
 * asynchronous load, polls the request, restarts it when it stalls, and hands the result to the
 * asset manager and the registered callbacks. UEAssetLoadingMan keeps a priority-sorted waiting
 * list and a running list capped at MaxLoadingNum, and it merges requests for a name that is
 * already queued. On each Update it advances the running jobs, retires a finished one, and
 * promotes waiting jobs whose bundle has no request in flight.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using LoadPriority = BelraVex.LOADPRIORITY;

namespace BelraVex
{
	public class UEAssetLoading
	{
		/// <summary>
		/// Seconds of accumulated Time.deltaTime that an asynchronous request may run before it is
		/// restarted.
		/// </summary>
		internal static int MaxLoadTime = 4;

		/// <summary>
		/// Restarts allowed before the job gives up. The 51st timeout ends it, which is about 51 ×
		/// 4 = 204 seconds at the default MaxLoadTime.
		/// </summary>
		private const int MAX_LOAD_COUNT = 50;
		UEAssetMan mAssetMan = null;

		UEAssetLoadParam	mParam;
		float				mBeginLoadTime = 0.0f;

		AssetBundleRequest	mLoadRequest;
		int 				mLoadCount = 0;

		public UEAssetLoading(UEAssetLoadParam param)
		{
			mParam = param;
			mAssetMan = mParam.AssetMan;
			// The reference is keyed by this job's hash code, so that Release removes exactly this
			// reference.
			if (mParam.Bundle != null)
				mParam.Bundle.AddAssetReference(mParam.Name, GetHashCode());
			mLoadCount = 0;
		}

		public UEAssetLoadParam Param { get { return mParam; } }
		public float LoadTime { get; set; }
		public LoadState State { set; get; }

		public AssetBundleRequest LoadRequest{ get{ return mLoadRequest; } }
		public bool IsDone { get { return State == LoadState.Done; } }
		public float Progress{ get{ return GetProgerss (); } }

        public void DecBundleReference()
        {

        }

		public bool CanDestroy()
		{
			return State == LoadState.Delete || State == LoadState.Dead;
		}

		public bool IsLoading( string name )
		{
			return mParam.Name == name;
		}

		bool IsFinished()
		{
			if (State != LoadState.Done)
				return false;
			return true;
		}

		float GetProgerss()
		{
			return mLoadRequest.progress;
		}

		public void ResetCallBackAndStayType( System.Action<string,System.Object> callback, ASSET_STAY_TYPE type )
		{
			ResetStayType(type);
			RegisterCallBack (callback);
		}

		/// <summary>
		/// Only raises the stay type, compared by enum value, so a later request never weakens an
		/// earlier one.
		/// </summary>
		public void ResetStayType( ASSET_STAY_TYPE type )
		{
			if ((int)type > (int)mParam.StayType) {
				mParam.StayType = type;
			}
		}

		/// <summary>
		/// Priority is overwritten, so a later request can lower it; ResetPriority, however, only
		/// ever raises the priority of a request that is already running.
		/// </summary>
		public void ResetParamInfo(UEAssetLoadParam param )
		{
			mParam.Priority = param.Priority;
			ResetCallBackAndStayType (param.CallAction, param.StayType);
            ResetPriority();
		}

        public void ResetPriority()
        {
            if (mLoadRequest != null && mLoadRequest.priority < (int)mParam.Priority)
                mLoadRequest.priority = (int)mParam.Priority;
        }

		// load
		public bool BeginLoad()
		{
            // A job without a name or bundle is marked Delete and fails. In asynchronous mode, an
            // exception from LoadAssetAsync is logged and handled like a null request: the
            // callback receives null and the job is marked Delete. In synchronous mode, the job
            // loads, calls back at once and is also marked Delete.
            if (string.IsNullOrEmpty(mParam.Name) || mParam.Bundle == null)
            {
                State = LoadState.Delete;
                return false;
            }

			LoadTime = Time.realtimeSinceStartup;
			if (mParam.AsyncType == LOAD_ASYNC.ASYNC) {
				try
				{
					mLoadRequest = mParam.Bundle.LoadAssetAsync(mParam.Name);
				}
				catch(System.Exception e)
				{
					mLoadRequest = null;
					UELogMan.LogException(e, LoggerFile.LF_DEFAULT);
				}

				if (mLoadRequest == null) {
					CallBack ();
					State = LoadState.Delete;
					return false;
				}
				mLoadRequest.priority = (int)mParam.Priority;
				// Resetting the stall timer here also covers restarts that come from Update.
				mBeginLoadTime = 0.0f;
				State = LoadState.Loading;
			}
			else{
				CallBack(mParam.Bundle.LoadAsset(mParam.Name));
				State = LoadState.Delete;
			}
			return true;
		}

		public void Update()
		{
			// A job without a request, including one after a synchronous load, becomes Dead, which
			// CanDestroy treats the same as Delete.
			if (mLoadRequest == null || State == LoadState.Done || State == LoadState.Dead) {
				if (mLoadRequest == null)
					State = LoadState.Dead;
				return;
			}
			
			// Both branches call back and mark the job Delete; the branch for an unloaded bundle
			// also logs an error.
			if (mLoadRequest.isDone) {
				State = LoadState.Done;
				if (mParam.Bundle.IsLoaded == false)
				{
					CallBack ();
					State = LoadState.Delete;
					UELogMan.LogError ("loading asset "+mParam.Name+" bundle is null: "+mParam.Bundle.BundleName, LoggerFile.LF_DEFAULT);
				}
				else
				{
					CallBack ();
					State = LoadState.Delete;
				}
			}
			else
			{
				// Time.deltaTime follows Unity's time scale, so a paused game does not advance the
				// stall timer.
				mBeginLoadTime += Time.deltaTime;
				if (mBeginLoadTime >= MaxLoadTime) {
					mLoadCount += 1;
					if( mLoadCount > MAX_LOAD_COUNT ){
						CallBack();
						State = LoadState.Dead;
					}
					else{ // re load
						if( mLoadRequest != null ){
							// Clearing the bundle's Request lets UEAssetLoadingMan.Update start
							// waiting jobs for the same bundle.
							mParam.Bundle.Request = null;
							mLoadRequest = null;
						}
						BeginLoad();
					}
					string isdone = mLoadRequest == null ? "null" : mLoadRequest.isDone.ToString();
					string progress = mLoadRequest == null ? "null" : mLoadRequest.progress.ToString();
					UELogMan.LogMsg("asest loading dead link: " + mParam.Name
						+ " is done: " + isdone
						+ " progress: " + progress
						+ " loadcount: " + mLoadCount
						+ " loadtime; " + mBeginLoadTime, LoggerFile.LF_DEFAULT);
				}
			}
		}
		// func(string assetname,object assetobj)
		public void RegisterCallBack( System.Action<string,System.Object> callback )
		{
			if (callback == null)
				return;
			// make sure registy 1 once
			mParam.CallAction -= callback;
			mParam.CallAction += callback;
		}
		/// <summary>
		/// Releases the call back.
		/// </summary>
		/// <returns> true if there is no callback stay</returns>
		/// <param name="callback">Callback.</param>
		public bool ReleaseCallBack( System.Action<string,System.Object> callback )
		{
			if (callback == null)
				return false;
			mParam.CallAction -= callback;
			if (mParam.CallAction == null)
				return true;
			return false;
		}
		/// <summary>
		/// Passes the request's asset, or null when there is no request, through AddAsset, which
		/// returns the existing entry for a name that is already loaded; when the result is null,
		/// the callbacks receive null. Callbacks fire once and are then cleared, so a later call
		/// does not repeat them.
		/// </summary>
		private void CallBack()
		{
			UnityEngine.Object asset = null;
			if( mLoadRequest != null ) asset = mLoadRequest.asset;

			UEAsset assetobj = mAssetMan.AddAsset( mParam.Name, asset );

			if( assetobj == null )
			{
				if( mParam.CallAction != null)
				{
					mParam.CallAction(mParam.Name, null );
					mParam.CallAction = null;
				}
				return;
			}
			assetobj.SetStayType ( mParam.StayType );
			if( mParam.CallAction != null)
			{
				mParam.CallAction(mParam.Name, assetobj.GetAsset(false) );
				mParam.CallAction = null;
			}
		}

		/// <summary>
		/// Same flow as above, for an object that was loaded synchronously.
		/// </summary>
		private void CallBack(UnityEngine.Object obj)
		{
			UEAsset assetobj = mAssetMan.AddAsset(mParam.Name, obj);
			if (assetobj == null)
			{
				if (mParam.CallAction != null)
				{
					mParam.CallAction(mParam.Name, null);
					mParam.CallAction = null;
				}
				return;
			}
			assetobj.SetStayType(mParam.StayType);
			if (mParam.CallAction != null)
			{
				mParam.CallAction(mParam.Name, assetobj.GetAsset(false));
				mParam.CallAction = null;
			}
		}

		/// <summary>
		/// Removes the constructor's bundle reference using the same hash code, clears the bundle's
		/// Request if a request is held, and resets the job's fields.
		/// </summary>
		public void Release()
		{
			if (mParam.Bundle != null)
				mParam.Bundle.ReleaseAssetReference(mParam.Name, GetHashCode());
			if( mLoadRequest != null ){
				mParam.Bundle.Request = null;
				mLoadRequest = null;
			}
			mParam.Bundle = null;
			mAssetMan = null;
			State = LoadState.None;
			mLoadCount = 0;
			mBeginLoadTime = 0.0f;
		}
		
	}

	public class UEAssetLoadingMan
	{
		bool mSortDirty = false;
		List<UEAssetLoading> mLstWaiting = new List<UEAssetLoading> ();
		List<UEAssetLoading> mLstLoading = new List<UEAssetLoading> ();

		internal int MaxLoadingNum { get; set;}
		/// <summary>
		/// Three concurrent loads, unless the platform supplies a positive MaxAssetLoadCount.
		/// </summary>
		public UEAssetLoadingMan()
		{
			MaxLoadingNum = 3;
			if (UEPlatform.Platform.MaxAssetLoadCount > 0)
				MaxLoadingNum = UEPlatform.Platform.MaxAssetLoadCount;
		}

		internal void Release()
		{
			for( int i = 0; i < mLstWaiting.Count; ++i )
			{
                mLstWaiting[i].DecBundleReference();
				mLstWaiting[i].Release();
			}
			mLstWaiting.Clear();
			for( int i = 0; i < mLstLoading.Count; ++i )
			{
				mLstLoading[i].Release();
			}
			mLstLoading.Clear();
		}

		internal int GetDownLoadingCount() { return mLstLoading.Count; }
		internal int GetWaitingCount() { return mLstWaiting.Count; }

		internal UEAssetLoading GetLoadAsset(string assetname )
		{
			UEAssetLoading loading = GetLoading( assetname );
			if(loading == null )
				loading = GetWaiting( assetname );
			return loading;
		}
		internal UEAssetLoading GetLoading(string assetname )
		{
			for( int i = 0; i < mLstLoading.Count; ++i ){
				if( mLstLoading[i].IsLoading(assetname) )
					return mLstLoading[i];
			}
			return null;
		}

		internal UEAssetLoading GetWaiting(string assetname )
		{
			for( int i = 0; i < mLstWaiting.Count; ++i ){
				if( mLstWaiting[i].IsLoading(assetname) )
					return mLstWaiting[i];
			}
			return null;
		}

		internal UEAssetLoading GetDownLoadingByIndex( int index )
		{
			if(index < 0 || index >= mLstLoading.Count)
				return null;
			return mLstLoading[index];
		}

		internal UEAssetLoading GetWaitForLoaderByIndex( int index )
		{
			if(index < 0 || index >= mLstWaiting.Count)
				return null;
			return mLstWaiting[index];
		}

		/// <summary>
		/// For a waiting job whose callbacks are now all gone, DecBundleReference is called; a
		/// running job keeps going either way. Returns true whenever a job for the name exists.
		/// </summary>
		internal bool ReleaseAssetCallback( string assetname, System.Action<string,System.Object> func )
		{
			UEAssetLoading loading = GetWaiting( assetname );
			if( loading != null )
			{
				if( loading.ReleaseCallBack(func) )
					loading.DecBundleReference();
				return true;
			}
			loading = GetLoading( assetname );
			if( loading != null )
			{
				loading.ReleaseCallBack(func);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Requests for a name that is already queued are merged and return false: a waiting job
		/// takes the new priority, callback and stay type, while a running job takes only the
		/// callback and stay type. Otherwise a new job enters the waiting list in Wait state and
		/// marks the list for re-sorting.
		/// </summary>
		internal bool LoadAsset(UEAssetLoadParam param)
		{
			UEAssetLoading loader = GetWaiting( param.Name );
			if(loader != null )
			{
				loader.ResetParamInfo( param );
				return false;
			}
			loader = GetLoading( param.Name );
			if( loader != null )
			{
				loader.ResetCallBackAndStayType( param.CallAction, param.StayType );
				return false;
			}
			UEAssetLoading newloader = new UEAssetLoading( param );
			newloader.State = LoadState.Wait;

			mLstWaiting.Add (newloader);

			mSortDirty = true;
			return true;
		}

		internal void Update()
		{
			// Advances the running jobs but removes and releases at most one finished job per
			// call, leaving the loop there; the remaining jobs are updated on the next call.
			for( int i = 0; i < mLstLoading.Count; )
			{
				UEAssetLoading loader = mLstLoading[i];
				loader.Update();
				if( loader.CanDestroy() )
				{
					mLstLoading.RemoveAt(i);
					loader.Release();
					break;
				}
				else
					++i;
			}
			// New jobs start only when there are free slots and the compressed asset manager has
			// no unloadable bundle, which keeps loading apart from bundle unloading. For example,
			// with MaxLoadingNum 3 and one job running, two waiting jobs can start.
			int canLoadCount = MaxLoadingNum - mLstLoading.Count;
			if (canLoadCount <= 0 || BelraVexRoot.ResMgrImp.DLCMan.CompressedAssetMan.HasUnloadBundle())
				return;
			SortLoader ();
			int index = 0;
			while (index < mLstWaiting.Count)
			{
				if (canLoadCount <= 0)
					break;
				UEAssetLoading loader = mLstWaiting [index];
				// A job whose bundle has a request in flight is skipped and keeps its place.
				// Others move to the running list, start, and get a first Update, so synchronous
				// loads end as Dead within this call.
				if (loader.Param.Bundle == null || loader.Param.Bundle.Request == null )
				{
					mLstWaiting.RemoveAt (index);
					mLstLoading.Add (loader);
					loader.BeginLoad ();
					loader.Update ();
                    loader.DecBundleReference();
				}
				else
					++index;
				canLoadCount = MaxLoadingNum - mLstLoading.Count;
			}
		}

        /// <summary>
        /// Starts every waiting job at once, ignoring MaxLoadingNum and bundle requests.
        /// </summary>
        private void BeginLoad()
        {
            if (mLstWaiting.Count == 0)
                return;
            for (int i = 0; i < mLstWaiting.Count; ++i)
            {
                UEAssetLoading loader = mLstWaiting[i];
                mLstLoading.Add(loader);
                loader.BeginLoad();
                loader.Update();
            }
            mLstWaiting.Clear();
        }

		/// <summary>
		/// Sorts only when LoadAsset has added a job since the last sort.
		/// </summary>
		void SortLoader()
		{
			if (false == mSortDirty)
				return;
			mSortDirty = false;
			if (mLstWaiting.Count < 2)
				return;
			// sort
			mLstWaiting.Sort (SortLoaderByPriority);
		}

		int SortLoaderByPriority( UEAssetLoading l, UEAssetLoading r )
		{
			UEAssetLoadParam param = r.Param;
			// Higher priority sorts first; equal priorities compare as 0 and have no stable order.
			if (param.Priority == l.Param.Priority)
				return 0;
			if (param.Priority <= l.Param.Priority)
				return -1;
			return 1;
		}

		public bool HasAssetsLoading()
		{
			return mLstLoading.Count > 0; 
		}
	}
}
