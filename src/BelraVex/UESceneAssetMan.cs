/*
 * Loads a scene from an uncompressed bundle: GetScene finds the bundle through the parent, has it
 * load the scene, runs the caller's callback and starts the level load, and OnLevelLoaded unloads
 * the bundle once the scene is entered.
 */
using System;
using UnityEngine;

namespace BelraVex
{
    public class UESceneAssetMan : UEAssetMan
    {
        private float mLoadTime;
        private string mCurScene = string.Empty;
        public UESceneAssetMan(UEDLCMan parent)
            : base(parent)
        {
            
        }

        internal bool GetScene(string assetname, Action callBack)
        {
            if (string.IsNullOrEmpty(assetname))
            {
                UELogMan.LogError("can not find scene scenename is empty! ");
                return false;
            }
            UEBundle bundle = mParent.GetBundleByAssetName(assetname);
            if (bundle == null)
            {
                UELogMan.LogError("can not find scene: " + assetname + " in DLC Man!");
                return false;
            }
            // Names are compared without the .unity3d suffix, so a request for Town.unity3d while
            // Town is current returns false.
            if (mCurScene == assetname.Replace(".unity3d", string.Empty))
            {
                return false;
            }
            if (null == bundle.LoadScene(assetname))
            {
                return false;
            }
            // The callback runs before the level load starts, not when it finishes.
            if (callBack != null)
            {
                callBack();
            }
            string realscenename = assetname.Replace(".unity3d", string.Empty);
            LoadScene(realscenename);

            return true;
        }

        private void LoadScene(string name)
        {
            mLoadTime = Time.realtimeSinceStartup;
            UELogMan.LogMsg("Begin load Scene: " + mLoadTime );

            mCurScene = name;
            // The handler is added for each load and removed again in OnLevelLoaded, so it runs
            // once per load.
            BelraVexRoot.SceneImp.OnEnterScene += OnLevelLoaded;
            Application.LoadLevelAsync(name);
        }

        private void OnLevelLoaded()
        {
            BelraVexRoot.SceneImp.OnEnterScene -= OnLevelLoaded;

            // The bundle is found again by adding .unity3d back to the stored scene name, then
            // UnloadBundle(false) runs and the time since LoadScene is logged.
            UEBundle bundle = GetBundle(mCurScene + ".unity3d");
            if (bundle != null)
            {
                bundle.UnloadBundle(false);
            }
            UELogMan.LogMsg("load Scene time: " + (Time.realtimeSinceStartup - mLoadTime ));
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
