using System;
using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// A part of a model that loads on its own, such as a skin: it loads the asset named Name,
    /// keeps the loaded object and reports to the entity when it is done.
    /// </summary>
    public abstract class UEModelComponent
    {
        protected string mName = string.Empty;
        protected bool mMultiple;
        protected bool mResOK;
        protected bool mNeedCombine;
        protected GameObject mCompObj;
        protected object mOwner;
        protected UEModelData mModelData = new UEModelData();
        protected Action<UEEntityMessageParam> OnResLoaded;

        public UEModelComponent(UEMODEL_TYPE type)
        {
            ModelType = type;
            LoadPriority = LOADPRIORITY.NORMAL;
        }

        public UEMODEL_TYPE ModelType { get; private set; }

        public LOADPRIORITY LoadPriority { get; set; }

        public MODEL_PART_LOAD_STATE State { get; protected set; }

        public virtual string Name
        {
            get { return mName; }
            set { mName = value; }
        }

        /// <summary>
        /// Whether a model may hold more than one part of this kind.
        /// </summary>
        public bool Multiple { get { return mMultiple; } }

        public UEModel UEModel
        {
            get { return mOwner as UEModel; }
        }

        public object Owner
        {
            get { return mOwner; }
            set { mOwner = value; }
        }

        public UEModelData ModelData { get { return mModelData; } }

        public GameObject CompObject { get { return mCompObj; } }

        internal virtual string GetLoadPathName()
        {
            return Name;
        }

        internal virtual bool CloneData(UEModelComponent comp)
        {
            return comp != null && comp.ModelType == ModelType;
        }

        public virtual bool Load(UEBinaryFile fs, uint version)
        {
            return fs != null && fs.Reader != null;
        }

        public virtual bool Save(UEBinaryFile fs)
        {
            return fs != null && fs.Writer != null;
        }

        internal virtual bool LoadModelPart(Action<UEEntityMessageParam> OnLoaded, string name = "")
        {
            OnResLoaded = OnLoaded;
            State = MODEL_PART_LOAD_STATE.LOADING;
            return true;
        }

        /// <summary>
        /// Loads the asset named Name with the entity's priority and stay type.
        /// </summary>
        public bool Load()
        {
            if (string.IsNullOrEmpty(Name) || BelraVexRoot.ResMgrImp == null)
            {
                return false;
            }
            State = MODEL_PART_LOAD_STATE.LOADING;
            UEEntity entity = UEModel == null ? null : UEModel.Entity;
            if (entity == null)
            {
                return BelraVexRoot.ResMgrImp.GetAsset(Name, OnLoadAsset, LoadPriority);
            }
            return BelraVexRoot.ResMgrImp.GetAsset(Name, OnLoadAsset, LoadPriority, entity.StayType, entity.AsyncType);
        }

        private void OnLoadAsset(string name, object obj)
        {
            OnLoadModelAsset(name, obj as UnityEngine.Object);
        }

        protected virtual bool OnLoadModelAsset(string name, UnityEngine.Object obj)
        {
            return obj != null;
        }

        public virtual void ClearCallBack()
        {
            if (!string.IsNullOrEmpty(Name) && BelraVexRoot.ResMgrImp != null)
            {
                BelraVexRoot.ResMgrImp.ReleaseAssetCallback(Name, OnLoadAsset);
            }
        }

        /// <summary>
        /// The part fits the model's skeleton when both are there.
        /// </summary>
        public bool IsCompMatchSkeleton()
        {
            return UEModel != null && UEModel.Skeleton != null && mCompObj != null;
        }

        public virtual bool BindToSkeleton()
        {
            return false;
        }

        public virtual bool IsLoaded()
        {
            return State == MODEL_PART_LOAD_STATE.LOADING_SUCCED || State == MODEL_PART_LOAD_STATE.LOADING_FAILED;
        }

        /// <summary>
        /// The object is the loaded asset the resources keep, so only this part's hold on it ends.
        /// </summary>
        protected void DestoryObject()
        {
            mCompObj = null;
        }

        internal virtual void Destroy(bool delobj = true)
        {
            ClearCallBack();
            if (delobj)
            {
                DestoryObject();
            }
            mModelData.Clear();
        }
    }
}
