using System;
using System.Collections.Generic;
using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// The loaded pieces of a model or model part: the model file itself when it is pre-cached,
    /// and the mesh, materials and bones a skin brings for combining.
    /// </summary>
    public class UEModelData
    {
        private List<Material> mMaterials = new List<Material>();
        private List<CombineInstance> mCombineInstances = new List<CombineInstance>();
        private string mModelPath = string.Empty;

        public UEModelData()
        {
            LoadPriority = LOADPRIORITY.NORMAL;
            StayType = ASSET_STAY_TYPE.USE_LIFE;
        }

        public LOADPRIORITY LoadPriority { get; set; }

        public ASSET_STAY_TYPE StayType { get; set; }

        /// <summary>
        /// Called once the model file and its parts have been loaded or have failed.
        /// </summary>
        public Action OnFinishedCallBack { get; set; }

        public UEModelSkin ModelSkin { get; set; }

        public UEModel Model { get; private set; }

        public List<Transform> Bones { get; set; }

        public SkinnedMeshRenderer SkinRender { get; set; }

        public Mesh SharedMesh { get; set; }

        public List<Material> Materials { get { return mMaterials; } }

        public List<CombineInstance> CombineInstances { get { return mCombineInstances; } }

        /// <summary>
        /// Loads the model file into the cache; OnFinishedCallBack follows.
        /// </summary>
        public bool LoadModel(string path)
        {
            Release();
            mModelPath = path;
            if (BelraVexRoot.ResMgrImp == null)
            {
                return false;
            }
            return BelraVexRoot.ResMgrImp.GetAsset(path, OnLoadModel, LoadPriority, StayType, LOAD_ASYNC.ASYNC);
        }

        private void OnLoadModel(string name, object obj)
        {
            Model = obj as UEModel;
            if (Model == null)
            {
                UELogMan.LogError("precache model error: " + name);
            }
            if (OnFinishedCallBack != null)
            {
                OnFinishedCallBack();
            }
        }

        public void Clear()
        {
            Bones = null;
            SkinRender = null;
            SharedMesh = null;
            mMaterials.Clear();
            mCombineInstances.Clear();
        }

        /// <summary>
        /// Drops a waiting load and gives back the model file.
        /// </summary>
        public void Release()
        {
            Clear();
            if (string.IsNullOrEmpty(mModelPath) || BelraVexRoot.ResMgrImp == null)
            {
                return;
            }
            BelraVexRoot.ResMgrImp.ReleaseAssetCallback(mModelPath, OnLoadModel);
            if (Model != null)
            {
                BelraVexRoot.ResMgrImp.ReleaseAsset(mModelPath);
                Model = null;
            }
            mModelPath = string.Empty;
        }
    }
}
