/*
 * Loads a model skin in two stages. First it fetches a binary descriptor as a TextAsset at
 * SkinPath; the descriptor gives the skin model name and, for each renderer name, the skeleton
 * bone names that renderer uses. Second, it takes the skin model object, whose name is the
 * descriptor's model name plus a suffix. LoadModelPart starts the chain, OnLoadSkinData parses the
 * descriptor into mModelSkinData and calls the base Load, and OnLoadModelAsset takes the
 * GameObject, waits on its first texture config if needed, and finishes in SendTexLoaded.
 * SendTexLoaded binds the skin's renderers to the owning model's skeleton transforms and reports
 * success or failure to the entity as SKIN_LOAD. Save and Load persist only the skin type and path
 * after the base fields, and Destroy releases the asset and resets the part.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


namespace BelraVex
{
    [UEDisplayName("模型蒙皮")]
    [UEModelTypeName(UEMODEL_TYPE.SKIN)]
    public class UEModelSkin : UEModelComponent
    {
        public const string Format_SkinType      = "ModelSkinType: ";
        public const string Format_SkinPath      = "SkinPath: ";

        /// <summary>
        /// Set to the realtime clock each time LoadSkinModelData issues the descriptor request.
        /// </summary>
        protected float                     mskinlt;
        /// <summary>
        /// The texture config whose loading this part subscribed to; it is kept so Destroy can call
        /// OnDestroy on it.
        /// </summary>
        protected UETextureConfig           mTextureConfig;
        /// <summary>
        /// The parsed descriptor; its BoneNameList, not mBoneNameList, is what BindToSkeleton reads
        /// to map renderer names to bone names.
        /// </summary>
        protected UEModelSkinData           mModelSkinData       = new UEModelSkinData();
        protected List<UEModelSkinBoneName> mBoneNameList        = new List<UEModelSkinBoneName>();
        protected SkinModelType             mSkinType            = SkinModelType.All;
        /// <summary>
        /// Path of the descriptor asset, which is also the key passed to GetAsset and
        /// ReleaseAssetCallback.
        /// </summary>
        protected string                    mSkinPath            = string.Empty;

        public UEModelSkin()
            : base(UEMODEL_TYPE.SKIN)
        {
            // Relies on mModelData existing once the base constructor returns, since the skin
            // registers itself there as ModelSkin.
            mMultiple = true;
            LoadPriority = LOADPRIORITY.HIGHEST;
            mModelData.ModelSkin = this;
        }

        [UEDisplayName("prefab名字")]
        [UEPropertyShow(UEPropertyShowType.ModelSkinBoneName)]
        [UEEditorField(UEEditorFieldTypes.NameOfObject)]
        public string SkinPath
        {
            get { return mSkinPath; }
            set { mSkinPath = value; }
        }

        [UEEditorField(UEEditorFieldTypes.UnEditable)]
        public override string Name
        {
            get { return mName; }
            set { mName = value; }
        }

        [UEDisplayName("蒙皮类型")]
        [UEPropertyShow(UEPropertyShowType.ReadOnly)]
        [UEEditorField(UEEditorFieldTypes.ModelSkinType)]
        public string SkinType
        {
            get { return mSkinType.ToString(); }
            // Enum.Parse is case-sensitive and throws for a name that isn't a SkinModelType
            // member, so a bad string read in Load throws rather than returning false.
            set { mSkinType = (SkinModelType)Enum.Parse(typeof(SkinModelType), value); }
        }

        internal UEModelSkinData SkinData
        {
            get { return mModelSkinData; }
        }

        [UEEditorField(UEEditorFieldTypes.HasChildren)]
        public List<UEModelSkinBoneName> BoneNameList
        {
            get { return mBoneNameList; }
            set { mBoneNameList = value; }
        }

        public bool IsSkinType(SkinModelType type)
        {
            return mSkinType == type;
        }

        public void AddBoneNameList(UEModelSkinBoneName data)
        {
            BoneNameList.Add(data);
        }

        internal override string GetLoadPathName()
        {
            // Returns the descriptor path, not the skin model name that OnLoadSkinData later puts
            // in Name.
            return SkinPath;
        }

        /// <summary>
        /// Copies only the type and path; the parsed descriptor and bone lists are not copied, so
        /// the clone must load its own descriptor.
        /// </summary>
        internal override bool CloneData(UEModelComponent comp)
        {
            if (!base.CloneData(comp))
            {
                return false;
            }
            UEModelSkin skin = comp as UEModelSkin;
            if (skin == null)
            {
                return false;
            }

            mSkinType = skin.mSkinType;
            SkinPath = skin.SkinPath;
            // Name mirrors the descriptor path until OnLoadSkinData replaces it with the skin
            // model name.
            Name = SkinPath;

            return true;
        }

        public override bool Load(UEBinaryFile fs, uint version)
        {
            if (fs == null || fs.Reader == null)
            {
                return false;
            }
            if (!base.Load(fs, version))
            {
                return false;
            }

            // The read order, type string then path string, must match the write order in Save.
            SkinType = EditSLBinary.LoadString(fs);
            SkinPath = EditSLBinary.LoadString(fs);
            Name     = SkinPath;
            return true;
        }

        public override bool Save(UEBinaryFile fs)
        {
            if (fs == null || fs.Writer == null)
            {
                return false;
            }
            if (!base.Save(fs))
            {
                return false;                
            }

            EditSLBinary.SaveString(fs, SkinType);
            EditSLBinary.SaveString(fs, SkinPath);
            return true;
        }

        #region 蒙皮加载

        /// <summary>
        /// The base call's result is ignored; only the name check and the descriptor request decide
        /// the return value.
        /// </summary>
        internal override bool LoadModelPart(Action<UEEntityMessageParam> OnLoaded, string name = "")
        {
            base.LoadModelPart(OnLoaded, name);

            if (string.IsNullOrEmpty(name))
            {
                // An empty name ends the load in the data stage, before any asset is requested.
                State = MODEL_PART_LOAD_STATE.LOADING_DATA_FAILED;
                string obj = null != UEModel.Entity.GameObject ? UEModel.Entity.GameObject.name : string.Empty;
                UELogMan.LogError("skin LoadModelPart error name: " + name + " entity: " + UEModel.Entity.PathName + " gameobjname: " + obj, LoggerFile.LF_DEFAULT);
                return false;
            }
            // By this point mName holds the skin model name from the earlier load, so switching to
            // a new path releases that model asset. The same path, or a failed earlier load, keeps
            // it.
            if (SkinPath != name && mResOK)
            {
                BelraVexRoot.ResMgrImp.ReleaseAsset(mName, false);
            }

            SkinPath = name;
            // Drops the renderer, bone and combine data of the previous skin before the new
            // descriptor arrives.
            ModelData.Clear();

            return LoadSkinModelData();
        }

        public override void ClearCallBack()
        {
            base.ClearCallBack();
            // Unregisters OnLoadSkinData for the current path, so a pending descriptor request no
            // longer calls back into this part.
            BelraVexRoot.ResMgrImp.ReleaseAssetCallback(SkinPath, OnLoadSkinData);
        }

        internal bool LoadSkinModelData()
        {
            // LOADING_DATA marks the descriptor stage. The request inherits the entity's priority,
            // stay type and async type, and the method returns GetAsset's result.
            State   = MODEL_PART_LOAD_STATE.LOADING_DATA;
            mskinlt = Time.realtimeSinceStartup;
            return BelraVexRoot.ResMgrImp.GetAsset(SkinPath, OnLoadSkinData, UEModel.Entity.Priority, UEModel.Entity.StayType, UEModel.Entity.AsyncType);
        }

        protected void OnLoadSkinData(string name, object obj)
        {
            // The descriptor asset is released at once; only its parsed contents in mModelSkinData
            // are kept.
            BelraVexRoot.ResMgrImp.ReleaseAsset(name, false);
            TextAsset asset = obj as TextAsset;
            if (null == asset)
            {
                // Every failure path here sets the same state and flags and still sends SKIN_LOAD,
                // so the entity hears of the failure.
                State = MODEL_PART_LOAD_STATE.LOADING_FAILED;
                mNeedCombine = false;
                mResOK = false;
                SendSkinLoad();
                UELogMan.LogError("load skin data error: " + name, LoggerFile.LF_DEFAULT);
                return;
            }

            byte[] buffer = asset.bytes;
            if (buffer == null)
            {
                State = MODEL_PART_LOAD_STATE.LOADING_FAILED;
                mNeedCombine = false;
                mResOK = false;
                SendSkinLoad();
                UELogMan.LogError("load skin data error: " + name, LoggerFile.LF_DEFAULT);
                return;
            }

            // Cleared before parsing, so a failed parse leaves no bone lists from the previous
            // descriptor.
            mModelSkinData.Clear();
            try
            {
                UEBinaryFile rf = new UEBinaryFile();
                if (!rf.OpenRead(buffer))
                {
                    rf.Close();
                    State = MODEL_PART_LOAD_STATE.LOADING_FAILED;
                    mNeedCombine = false;
                    mResOK = false;
                    SendSkinLoad();
                    return;
                }
                // The 1 passed here is not the file version; UEModelSkinData.Load reads its own
                // version from the stream and hands this value on to each entry.
                if (!mModelSkinData.Load(rf, 1))
                {
                    rf.Close();
                    State = MODEL_PART_LOAD_STATE.LOADING_FAILED;
                    mNeedCombine = false;
                    mResOK = false;
                    SendSkinLoad();
                    return;
                }
                // For example, a skin model name "Hero" gives the Name "Hero_Android". Destroy and
                // the next LoadModelPart release the model asset under this name.
                Name = mModelSkinData.GetSkinPathName();
                rf.Close();
                Load();
            }
            catch (System.Exception e)
            {
                UELogMan.LogException(e, LoggerFile.LF_DEFAULT);
                return;
            }            
        }

        protected override bool OnLoadModelAsset(string name, UnityEngine.Object obj)
        {
            if (null == obj)
            {
                State = MODEL_PART_LOAD_STATE.LOADING_FAILED;

                mNeedCombine = false;
                mResOK = false;
                SendSkinLoad();
                return false;
            }

            //模型已经加载,并且相同,无需处理
            if (null != mCompObj && mCompObj.name == obj.name)
            {
                // The same object is already held, so the state is set to success without
                // rebinding. The notice sent is the component's own ModelType with OnResLoaded,
                // not SKIN_LOAD.
                State = MODEL_PART_LOAD_STATE.LOADING_SUCCED;
                mNeedCombine = false;
                mResOK = true;

                if (null != UEModel.Entity)
                {
                    UEModel.Entity.SendModelLoaded(ModelType, Name, OnResLoaded);
                }

                return true;
            }

            // The previous object is destroyed before mCompObj is replaced, so it is not lost
            // while still held.
            DestoryObject();

            mCompObj = obj as GameObject;
            // The search includes inactive children, and the object is then kept inactive.
            UETextureConfig[] configs = mCompObj.transform.GetComponentsInChildren<UETextureConfig>(true);
            mCompObj.SetActive(false);

            // Only the first config counts. If it has a texture array that isn't fully loaded,
            // SendTexLoaded waits for its IsLoaded event; the load uses the entity's async mode,
            // or ASYNC when there is no entity.
            if (configs != null && configs.Length > 0 && null != configs[0].TextureArray && !configs[0].IsAllLoaded())
            {
                configs[0].IsLoaded += SendTexLoaded;
                configs[0].StartLoad((UEModel.Entity == null) ? LOAD_ASYNC.ASYNC : UEModel.Entity.AsyncType);

                mTextureConfig = configs[0];
            }
            else
            {
                SendTexLoaded();
            }

            return true;
        }

        protected void SendTexLoaded()
        {
            // Both flags start true, and only a failed skeleton bind turns mResOK back off.
            mNeedCombine = true;
            mResOK       = true;

            mModelData.Clear();
            // Binding is tried only when the object matches the skeleton. A failed bind still ends
            // in LOADING_SUCCED, but IsLoaded then reports false through mResOK.
            if (IsCompMatchSkeleton() && !BindToSkeleton())
            {
                mResOK = false;
            }

            State = MODEL_PART_LOAD_STATE.LOADING_SUCCED;
            if (null != mCompObj)
            {
                // mCompObj is dropped only after binding, because BindToSkeleton reads CompObject
                // and its results already sit in mModelData.
                mCompObj = null;
            }

            SendSkinLoad();
        }

        /// <summary>
        /// Needs the owner to be a UEModel with a skeleton and a loaded object. A list is built for
        /// every renderer and all must resolve, but only the first renderer and its bones go into
        /// mModelData. For example, with renderers Body and Cape, a missing Cape entry fails the
        /// whole bind even though only Body is kept.
        /// </summary>
        public override bool BindToSkeleton()
        {
            UEModel model = mOwner as UEModel;
            if (null == model || null == model.Skeleton || null == CompObject)
            {
                return false;
            }

            SkinnedMeshRenderer[] smrs = CompObject.GetComponentsInChildren<SkinnedMeshRenderer>(true);
            if (null == smrs || smrs.Length == 0)
            {
                UELogMan.LogError("SkinnedMeshRenderer not found: " + CompObject.name + " please check mengpi  info is using meshRender! in mod: " + model.ModelName, LoggerFile.LF_DEFAULT);
                return false;
            }

            Dictionary<SkinnedMeshRenderer, List<Transform>> boneListMap = new Dictionary<SkinnedMeshRenderer, List<Transform>>();
            if (!BuildSkinBoneList(model, CompObject, smrs, boneListMap))
            {
                UELogMan.LogError("BuildSkinBoneList error: " + Name + " in mod: " + model.ModelName, LoggerFile.LF_DEFAULT);
                return false;
            }

            List<Transform> bones = null;
            boneListMap.TryGetValue(smrs[0], out bones);

            mModelData.Bones = bones;
            mModelData.SkinRender = smrs[0];

            return true;
        }

        private void SendSkinLoad()
        {
            if (null != UEModel.Entity)
            {
                // Does nothing when there is no entity; otherwise it reports under SKIN_LOAD with
                // the current Name.
                UEModel.Entity.SendModelLoaded(UEMODEL_TYPE.SKIN_LOAD, Name, OnResLoaded);
            }
        }

        /// <summary>
        /// Each renderer's GameObject name is looked up in the descriptor and each bone name is
        /// resolved on the skeleton. The first miss returns false and leaves boneListMap partly
        /// filled. Bones are added in descriptor order, which Unity's SkinnedMeshRenderer needs
        /// because bone indices in the mesh refer to positions in that array.
        /// </summary>
        private bool BuildSkinBoneList(UEModel model, GameObject skinObj, SkinnedMeshRenderer[] smrs, Dictionary<SkinnedMeshRenderer, List<Transform>> boneListMap)
        {
            if (null == model || null == model.Skeleton || null == skinObj || null == smrs)
            {
                UELogMan.LogMsg("BuildSkinBoneList model : " + (null == model) + " skeleton: " + (null == model.Skeleton) 
                    + " skinobj: " + (null == skinObj) + " smrs : " + (null == smrs) + " in mod: " + model.ModelName, LoggerFile.LF_DEFAULT);
                return false;
            }

            for (int i = 0; i < smrs.Length; ++i)
            {
                List<Transform> bones = new List<Transform>();

                string[] baseBones = GetBoneListInObject(smrs[i].name);
                if (null == baseBones)
                {
                    UELogMan.LogError("bone not match to skin: " + skinObj.name + " in mod: " + model.ModelName, LoggerFile.LF_DEFAULT);
                    return false;
                }

                for (int j = 0; j < baseBones.Length; ++j)
                {
                    Transform bone = model.GetSkeletonTransform(baseBones[j]);
                    if (null == bone)
                    {
                        UELogMan.LogError("bone not found: " + baseBones[j] + " in mod: " + model.ModelName, LoggerFile.LF_DEFAULT);
                        return false;
                    }
                    bones.Add(bone);
                }
                // The map is keyed by renderer object, so two renderers with the same name each
                // get their own entry holding the same bone names.
                boneListMap.Add(smrs[i], bones);
            }

            return true;
        }

        private void SetSkinMapData(Dictionary<SkinnedMeshRenderer, List<Transform>> boneListMap)
        {
            int subindex = 0;
            // Entries are handled in the dictionary's enumeration order.
            foreach (KeyValuePair<SkinnedMeshRenderer, List<Transform>> entry in boneListMap)
            {
                SetSkinData(entry.Key, entry.Value.ToArray(), ref subindex);
            }
        }

        /// <summary>
        /// Renderers without a shared mesh are skipped. SharedMesh is overwritten on each call, so
        /// the last renderer's mesh stays, while materials accumulate.
        /// </summary>
        private void SetSkinData(SkinnedMeshRenderer smr, Transform[] partbones, ref int subindex)
        {
            if (null == smr || partbones == null || null == smr.sharedMesh)
            {
                return;
            }
            mModelData.SharedMesh = smr.sharedMesh;

            if (BelraVexRoot.IsEditor)
            {
                mModelData.Materials.AddRange(smr.sharedMaterials);
            }
            else
            {
                mModelData.Materials.AddRange(smr.sharedMaterials);
            }

            // Adds one combine instance per submesh and appends the whole bone array once per
            // submesh. For example, 3 submeshes and 40 bones add 3 instances and 120 bone entries,
            // which requires mModelData.Bones to be non-null.
            for (int i = 0; i < smr.sharedMesh.subMeshCount; ++i)
            {
                CombineInstance ci = new CombineInstance();
                
                ci.mesh = smr.sharedMesh;
                ci.subMeshIndex = i;
                mModelData.CombineInstances.Add(ci);
                mModelData.Bones.AddRange(partbones);
            }
        }

        /// <summary>
        /// A linear search in which the first entry with a matching name wins; it returns null when
        /// no entry matches.
        /// </summary>
        private string[] GetBoneListInObject(string name)
        {
            if (mModelSkinData == null)
            {
                return null;
            }

            for (int i = 0; i < mModelSkinData.BoneNameList.Count; ++i)
            {
                if (mModelSkinData.BoneNameList[i].Name == name)
                {
                    return mModelSkinData.BoneNameList[i].BoneList;
                }
            }
            return null;
        }
        #endregion

        public override bool IsLoaded()
        {
            if (State == MODEL_PART_LOAD_STATE.LOADING_SUCCED)
            {
                return mResOK;
            }
            if (State == MODEL_PART_LOAD_STATE.LOADING_FAILED)
            {
                // A failed load counts as finished, so callers waiting for completion stop
                // waiting.
                return true;
            }
            // In any other state the last mResOK stands, so a part that is still loading reports
            // whatever the previous load left.
            return mResOK;
        }

        internal override void Destroy(bool delobj = true)
        {
            // The callback is cleared first, so a descriptor still in flight cannot repopulate the
            // part while it is torn down.
            ClearCallBack();
            BelraVexRoot.ResMgrImp.ReleaseAsset(mName, false);
            if (null != mTextureConfig)
            {
                mTextureConfig.OnDestroy();
                mTextureConfig = null;
            }

            DestoryObject();

            mResOK = false;
            mNeedCombine = false;
            mName = string.Empty;
            mModelData.Clear();
        }
     }
}
