/*
 * Loads one scene at a time from a compressed bundle through a state machine in mState. mCurScene
 * holds the scene being shown or loaded, and mNewScene holds the one last requested. GetScene
 * queues the scene's bundle at highest priority in sync mode, OnLoadBundle starts the scene once
 * the bundle arrives, and OnSceneLevelLoaded then unloads the bundle or starts a scene requested
 * meanwhile. For example, asking for scene B while A is loading moves SCENE_LOADING to
 * SCENE_BUNDLE_CHANGED_LOADING. If B's bundle finishes first the state becomes
 * SCENE_BUNDLE_CHANGE_LOADED, and OnSceneLevelLoaded for A starts B.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace BelraVex
{
    public class UECompressedSceneAssetMan : UEAssetMan
    {
        /// <summary>
        /// Starts at NONE; its transitions are made by GetScene, OnLoadBundle, LoadScene,
        /// OnSceneLevelLoaded, ReleaseInLoading and Release.
        /// </summary>
        SCENE_LOADING_STATE mState;
        string mNewScene = string.Empty;
        string mCurScene = string.Empty;
        /// <summary>
        /// Bundle of the scene most recently started by LoadScene; OnSceneLevelLoaded unloads the
        /// bundle by this name.
        /// </summary>
        string mCurSceneBundleName = string.Empty;
        public UECompressedSceneAssetMan(UEDLCMan parent)
            : base(parent)
        {
            mState = SCENE_LOADING_STATE.NONE;
        }

        /// <summary>
        /// Returns false for an empty name, for a scene equal to the current or pending one, or for
        /// a scene without a bundle; only the last case invokes callBack. On the success paths
        /// callBack is neither called nor stored.
        /// </summary>
        internal bool GetScene(string assetname, Action callBack)
        {
            if (string.IsNullOrEmpty(assetname))
            {
                UELogMan.LogError("SceneMan: can not find scene scenename is empty!  state: " + mState + " curscene: " + mCurScene + " newscene: " + mNewScene);
                return false;
            }

            if (mCurScene.Equals(assetname) || mNewScene.Equals(assetname))//相同的场景不要重复加载
            {
                UELogMan.LogError("SceneMan: load the same scene of " + assetname + " state: " + mState + " curscene: " + mCurScene + " newscene: " + mNewScene);
                return false;
            }

            UEBundle bundle = GetBundle(assetname);
            if (bundle == null)
            {
                UELogMan.LogError("can not find scene in bundlemap of " + assetname + " state: " + mState + " curscene: " + mCurScene + " newscene: " + mNewScene);
                if (callBack != null)
                {
                    callBack();
                }
                return false;
            }

            // Set before the loaded check so LoadScene and OnSceneLevelLoaded take this scene as
            // the target.
            mNewScene = assetname;

            if (bundle.IsLoaded)
            {
                UELogMan.LogError("GetScene of bundle is loaded" + bundle.BundleName + " state: " + mState + " curscene: " + mCurScene + " newscene: " + mNewScene);

                // When a scene is already loading, the state records that it was replaced, and
                // OnSceneLevelLoaded starts the new scene once that load ends.
                if (mState == SCENE_LOADING_STATE.SCENE_LOADING || mState == SCENE_LOADING_STATE.SCENE_BUNDLE_CHANGED_LOADING || mState == SCENE_LOADING_STATE.SCENE_BUNDLE_CHANGE_LOADED)
                {
                    mState = SCENE_LOADING_STATE.SCENE_BUNDLE_CHANGE_LOADED;
                }
                else
                {
                    mState = SCENE_LOADING_STATE.SCENE_BUNDLE_LOADED;
                    LoadScene();
                }

                return true;
            }
            // If a scene is already loading, its completion in OnSceneLevelLoaded has to see that
            // a different bundle is on the way.
            if (mState == SCENE_LOADING_STATE.SCENE_LOADING)
            {
                mState = SCENE_LOADING_STATE.SCENE_BUNDLE_CHANGED_LOADING;
            }
            else
            {
                mState = SCENE_LOADING_STATE.SCENE_BUNDLE_LOADING;
            }

            bundle.AddAssetCallBack(bundle.BundleName, null);

            UEBundleLoadParam loadparam = new UEBundleLoadParam();
            loadparam.Name = bundle.BundleName;
            loadparam.CallAction = OnLoadBundle;
            loadparam.Priority = LOADPRIORITY.HIGHEST;
            loadparam.AsyncType = LOAD_ASYNC.SYNC;

            UELogMan.LogMsg("GetScene of load scenebundle " + bundle.BundleName + " state: " + mState + " curscene: " + mCurScene + " newscene: " + mNewScene);
            BelraVexRoot.ResMgrImp.LoadingMan.AddLoader(loadparam);
            // The loader is queued before this check, so a repeated request still reaches the
            // loading manager; only the map entry is kept single.
            if (mDicLoadingBundle.ContainsKey(bundle.BundleName))
            {
                UELogMan.LogError("UECompressedSceneAssetMan GetScene() is already loading bundle " + bundle.BundleName + " state: " + mState + " curscene: " + mCurScene + " newscene: " + mNewScene);
            }
            else
            {
                mDicLoadingBundle.Add(bundle.BundleName, bundle);
            }

            return true;
        }

        /// <summary>
        /// Does nothing without a pending scene, then acts on the bundle of mCurScene: while that
        /// bundle is loading, it releases the queued loader and the loading bundle; while a scene
        /// is loading, it only moves the state to SCENE_BUNDLE_CHANGE_LOADED.
        /// </summary>
        void ReleaseInLoading()
        {
            if (string.IsNullOrEmpty(mNewScene))
            {
                UELogMan.LogMsg("ReleaseInLoading curscene is null! " + "curscene: " + mCurScene + " newscene: " + mNewScene);
                return;
            }

            UEBundle bundle = GetBundle(mCurScene);
            if (bundle == null)
            {
                UELogMan.LogMsg("ReleaseInLoading bundle is null!" + mCurScene + " state: " + mState + " curscene: " + mCurScene + " newscene: " + mNewScene);
                return;
            }
            if (mState == SCENE_LOADING_STATE.SCENE_BUNDLE_LOADING)
            {
                UEBundleLoading loading = BelraVexRoot.ResMgrImp.LoadingMan.GetLoadingInMan(bundle.BundleName);
                if (loading != null)
                {
                    loading.Release();

                    UELogMan.LogError("ReleaseInLoading of load scenebundle " + bundle.BundleName + " state: " + mState + " curscene: " + mCurScene + " newscene: " + mNewScene);
                }
                else
                {
                    UELogMan.LogMsg("ReleaseInLoading downloading is null!" + bundle.BundleName + " state: " + mState + " curscene: " + mCurScene + " newscene: " + mNewScene);
                }

                if (mDicLoadingBundle.ContainsKey(bundle.BundleName))
                {
                    mDicLoadingBundle[bundle.BundleName].Release(true);
                    mDicLoadingBundle.Remove(bundle.BundleName);
                }
            }
            else if (mState == SCENE_LOADING_STATE.SCENE_LOADING)
            {
                mState = SCENE_LOADING_STATE.SCENE_BUNDLE_CHANGE_LOADED;
                UELogMan.LogMsg("ReleaseInLoading of scene loading change: " + bundle.BundleName + " state: " + mState + " curscene: " + mCurScene + " newscene: " + mNewScene);
            }

        }

        protected void OnLoadBundle(string name, UEBundleLoading loading)
        {
            UEBundle bundle = GetLoadingBundle(name);
            if (bundle == null)
            {
                UELogMan.LogMsg("UECompressedSceneAssetMan OnLoadBundle of null: " + name + " state: " + mState);
                return;
            }

            if (loading != null && loading.IsDone)
            {
                bundle.SetAssetBundle(loading.GetAssetBundle());
                mDicLoadingBundle.Remove(name);

                mDicBundle.Add(name, bundle);

                if (mState == SCENE_LOADING_STATE.SCENE_BUNDLE_CHANGED_LOADING)
                {
                    mState = SCENE_LOADING_STATE.SCENE_BUNDLE_CHANGE_LOADED;
                }
                else if (mState == SCENE_LOADING_STATE.SCENE_BUNDLE_LOADING)
                {
                    mState = SCENE_LOADING_STATE.SCENE_BUNDLE_LOADED;
                }

                UELogMan.LogMsg("OnLoadBundle of set bundle begin load scene: " + name + " state: " + mState + " curscene: " + mCurScene + " newscene: " + mNewScene);

                bundle.AddAssetReference(name, name.GetHashCode());

                // In the changed cases the scene is not started here; OnSceneLevelLoaded starts it
                // once the scene already loading has finished.
                if (mState == SCENE_LOADING_STATE.SCENE_BUNDLE_LOADED)
                {
                    LoadScene();
                }

            }
            else
            {
                string kk = loading != null ? loading.IsDone.ToString() : string.Empty;

                UELogMan.LogMsg("OnLoadBundle of loading bundle failed: " + name + " isdone: " + kk + " state: " + mState + " curscene: " + mCurScene + " newscene: " + mNewScene);
                // On failure, mNewScene is cleared so GetScene no longer rejects that name as
                // pending. The state falls back: a scene load still running keeps SCENE_LOADING,
                // and a plain bundle load returns to NONE.
                mDicLoadingBundle.Remove(name);
                if (mState == SCENE_LOADING_STATE.SCENE_BUNDLE_CHANGED_LOADING)
                {
                    mState = SCENE_LOADING_STATE.SCENE_LOADING;
                }
                else if (mState == SCENE_LOADING_STATE.SCENE_BUNDLE_LOADING)
                {
                    mState = SCENE_LOADING_STATE.NONE;
                }
                mNewScene = string.Empty;
            }
        }

        void LoadScene()
        {
            // Only a state saying the bundle is ready may start a scene; any other state is logged
            // and ignored.
            if (mState != SCENE_LOADING_STATE.SCENE_BUNDLE_LOADED && mState != SCENE_LOADING_STATE.SCENE_BUNDLE_CHANGE_LOADED)
            {
                UELogMan.LogError("LoadScene error: " + mNewScene + " load state: " + mState + " curscene: " + mCurScene + " newscene: " + mNewScene);
                return;
            }

            UELogMan.LogMsg("LoadScene curstate: " + mState + " begin load scene: " + mNewScene);
            // mCurScene becomes the pending scene before the async call, so a later GetScene for
            // the same name is rejected as a repeat.
            mCurScene = mNewScene;
            mState = SCENE_LOADING_STATE.SCENE_LOADING;

            string realscenename = BelraVexFileUtil.GetFileNameWithoutExtentByPathName(mCurScene);
            // LoadSceneAsync with only a name uses LoadSceneMode.Single and replaces the open
            // scenes; the returned operation is not kept.
            SceneManager.LoadSceneAsync(realscenename);
            UEBundle bundle = GetBundle(mCurScene);
            if (bundle != null)
            {
                mCurSceneBundleName = bundle.BundleName;
            }
        }

        /// <summary>
        /// Returns false when another scene load was started or is still waiting for its bundle,
        /// and true when the loaded scene is the final one.
        /// </summary>
        public bool OnSceneLevelLoaded()
        {
            if (mState == SCENE_LOADING_STATE.SCENE_BUNDLE_CHANGE_LOADED)
            {
                if (!string.IsNullOrEmpty(mNewScene) && mNewScene != mCurScene)
                {
                    LoadScene();
                    UELogMan.LogMsg("OnSceneLevelLoaded mNewScene: " + mNewScene + " Cur scene: " + mCurScene + " load state: " + mState);
                    return false;
                }
            }
            if (mState == SCENE_LOADING_STATE.SCENE_BUNDLE_CHANGED_LOADING)
            {
                UELogMan.LogMsg("OnSceneLevelLoaded curstate: " + mState + " mNewScene: " + mNewScene + " mCurScene: " + mCurScene);
                // The finished scene's bundle is unloaded by scene name plus .unity3d. The state
                // drops to SCENE_BUNDLE_LOADING, so when the new bundle arrives OnLoadBundle moves
                // to SCENE_BUNDLE_LOADED and calls LoadScene.
                UnloadBundle(mCurScene + ".unity3d");
                mState = SCENE_LOADING_STATE.SCENE_BUNDLE_LOADING;
                return false;
            }

            UELogMan.LogMsg("OnSceneLevelLoaded curstate: " + mState + " mNewScene: " + mNewScene + " mCurScene: " + mCurScene);
            if (mState == SCENE_LOADING_STATE.SCENE_LOADING)
            {
                mState = SCENE_LOADING_STATE.SCENE_LOADED;
            }
            // Also reached from states other than SCENE_LOADING; those keep their state, but the
            // current scene's bundle is still unloaded.
            UnloadBundle(mCurSceneBundleName);
            return true;
        }


        internal override void Release()
        {
            // Clears the scene names and the state after the base release, so the next GetScene
            // starts from NONE.
            base.Release();
            UELogMan.LogMsg("Release: " + mState + " mNewScene: " + mNewScene + " mCurScene: " + mCurScene);
            mNewScene = string.Empty;
            mCurScene = string.Empty;
            mState = SCENE_LOADING_STATE.NONE;
        }

        public override bool HasAssetLoaded(string name)
        {
            // During scene loading, we may load asset with the same name with any scene, 
            // causing the asset has been load but was the scene may not be loaded. 
            // So we always return false to make the scene must be loaded first.
            return false;
        }

    }
}
