/*
 * Turns a model file into a live model on an entity. LoadDataFromBytes parses the file through
 * Load, and Save writes the same fields in the same order. LoadModel asks the resource manager for
 * the parsed template, OnLoadModelData copies it and requests the skeleton prefab, and
 * OnLoadSkeleton builds the skeleton object, then puts on the default skins and attachments.
 * Attachments are kept by hanger name, one per hanger, and LateUpdate moves the free ones to their
 * hang points. OnDestroy drops pending load callbacks and releases only the assets this model
 * actually received.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// The model of an actor, read from a ".mod" file: a skeleton prefab, its default skins and
    /// attachments, and its actions. The file is loaded once as a template; each entity's model
    /// copies it, then loads the skeleton, the skins and the attachments.
    /// </summary>
    public class UEModel : UEEntityComponent
    {
        /// <summary>
        /// Save always writes this number, while Load reads whatever version the file holds and
        /// passes it on to the skin and action readers.
        /// </summary>
        public const uint MODEL_DATA_VERSION = 1;

        private UEActionMan mActionMan;
        /// <summary>
        /// The skins now on the model; mLstDefaultSkin and mLstDefaultAttach hold only the entries
        /// read from the file, which are copied from when skins and attachments are put on.
        /// </summary>
        private List<UEModelSkin> mLstSkin = new List<UEModelSkin>();
        private List<UEModelSkin> mLstDefaultSkin = new List<UEModelSkin>();
        private List<UEModelAttach> mLstDefaultAttach = new List<UEModelAttach>();
        /// <summary>
        /// Keyed by hanger name, so each hanger holds at most one attachment and adding to a used
        /// hanger replaces what was there.
        /// </summary>
        private Dictionary<string, UEModelAttach> mDicAttacher = new Dictionary<string, UEModelAttach>();
        private string mModelPath = string.Empty;
        private bool mHideWeapon;
        private bool mVisibleWithEntity = true;
        /// <summary>
        /// True while a model request is pending, so a repeated LoadModel for the same path does
        /// not send a second request.
        /// </summary>
        private bool mLoading;
        /// <summary>
        /// These two record whether the model and the skeleton assets were actually delivered, so
        /// OnDestroy releases only what is held.
        /// </summary>
        private bool mHoldsModel;
        private bool mHoldsSkeleton;

        public UEModel()
        {
            mActionMan = new UEActionMan(this);
            Scale = 1.0f;
            ModelName = string.Empty;
            SkeletonPath = string.Empty;
        }

        public UEActionMan ActionMan { get { return mActionMan; } }

        public string ModelName { get; set; }

        public string SkeletonPath { get; set; }

        public float Scale { get; set; }

        public GameObject Skeleton { get; private set; }

        public Transform ModelTransform
        {
            get
            {
                return Skeleton == null ? null : Skeleton.transform;
            }
        }

        public UEModelDynCov ModelDynCov { get; private set; }

        public bool HasDefaultSkin
        {
            get
            {
                return mLstDefaultSkin.Count > 0;
            }
        }

        public string GetModelPath()
        {
            return mModelPath;
        }

        /// <summary>
        /// Parses a model file asset.
        /// </summary>
        public bool LoadDataFromBytes(string name, UnityEngine.Object obj)
        {
            TextAsset asset = obj as TextAsset;
            // A missing asset or one without bytes fails before any file is opened.
            if (asset == null || asset.bytes == null)
            {
                return false;
            }
            UEBinaryFile fs = new UEBinaryFile();
            if (!fs.OpenRead(asset.bytes))
            {
                // The file is closed even when opening fails.
                fs.Close();
                return false;
            }
            bool ret = false;
            try
            {
                // The path is recorded before parsing, so it is kept even if Load throws; a thrown
                // exception is logged and the method returns false.
                mModelPath = name;
                ret = Load(fs);
            }
            catch (Exception e)
            {
                UELogMan.LogException(e);
            }
            fs.Close();
            return ret;
        }

        /// <summary>
        /// Version, name, skeleton prefab, scale, default skins, default attachments
        /// (hanger, file, hh, cc), then the actions.
        /// </summary>
        public bool Load(UEBinaryFile fs)
        {
            // Fields must be read in exactly the order Save writes them, or every later field is
            // misread.
            uint version = fs.Reader.ReadUInt32();
            ModelName = EditSLBinary.LoadString(fs);
            SkeletonPath = EditSLBinary.LoadString(fs);
            Scale = fs.Reader.ReadSingle();
            int count = fs.Reader.ReadInt32();
            mLstDefaultSkin.Clear();
            for (int i = 0; i < count; i++)
            {
                UEModelSkin skin = new UEModelSkin();
                if (!skin.Load(fs, version))
                {
                    // A failed skin stops the load, leaving the skins read so far in the default
                    // list.
                    return false;
                }
                mLstDefaultSkin.Add(skin);
            }
            count = fs.Reader.ReadInt32();
            mLstDefaultAttach.Clear();
            for (int i = 0; i < count; i++)
            {
                string hanger = EditSLBinary.LoadString(fs);
                string file = EditSLBinary.LoadString(fs);
                string hh = EditSLBinary.LoadString(fs);
                string cc = EditSLBinary.LoadString(fs);
                // Built with no owner: it only stores the four names, which SetDefaultAttacher
                // later passes to AddObjectAttacher.
                UEModelAttach attach = new UEModelAttach(null, hanger, hh, cc);
                attach.File = file;
                mLstDefaultAttach.Add(attach);
            }
            return mActionMan.Load(fs, version);
        }

        public bool Save(UEBinaryFile fs)
        {
            fs.Writer.Write(MODEL_DATA_VERSION);
            EditSLBinary.SaveString(fs, ModelName);
            EditSLBinary.SaveString(fs, SkeletonPath);
            fs.Writer.Write(Scale);
            fs.Writer.Write(mLstDefaultSkin.Count);
            for (int i = 0; i < mLstDefaultSkin.Count; i++)
            {
                mLstDefaultSkin[i].Save(fs);
            }
            fs.Writer.Write(mLstDefaultAttach.Count);
            for (int i = 0; i < mLstDefaultAttach.Count; i++)
            {
                // The four names go out in the order Load reads them back: hanger, file, hh, cc.
                EditSLBinary.SaveString(fs, mLstDefaultAttach[i].HangerName);
                EditSLBinary.SaveString(fs, mLstDefaultAttach[i].File);
                EditSLBinary.SaveString(fs, mLstDefaultAttach[i].HHName);
                EditSLBinary.SaveString(fs, mLstDefaultAttach[i].CCName);
            }
            return mActionMan.Save(fs);
        }

        /// <summary>
        /// Copies a loaded template; the action list is shared with it.
        /// </summary>
        public void CloneData(UEModel template)
        {
            ModelName = template.ModelName;
            SkeletonPath = template.SkeletonPath;
            Scale = template.Scale;
            mLstDefaultSkin.Clear();
            // The same default skin and attachment objects as the template's are added here;
            // SetDefaultSkin clones each entry into a new skin instead of using it directly.
            mLstDefaultSkin.AddRange(template.mLstDefaultSkin);
            mLstDefaultAttach.Clear();
            mLstDefaultAttach.AddRange(template.mLstDefaultAttach);
            mActionMan.CloneData(template.mActionMan);
        }

        /// <summary>
        /// Loads the model file named name, then its skeleton, default skins and attachments.
        /// </summary>
        public bool LoadModel(string name)
        {
            // Without a resource manager or an owning entity nothing is requested.
            if (BelraVexRoot.ResMgrImp == null || Entity == null)
            {
                return false;
            }
            // The same path is still loading and no skeleton exists yet, so the pending request
            // answers this call too.
            if (mModelPath == name && Skeleton == null && mLoading)
            {
                return true;
            }
            mModelPath = name;
            mLoading = true;
            // The entity's priority, stay type and async type go with the request; the result is
            // whatever the resource manager returns.
            return BelraVexRoot.ResMgrImp.GetAsset(name, OnLoadModelData, Entity.Priority, Entity.StayType, Entity.AsyncType);
        }

        private void OnLoadModelData(string name, object obj)
        {
            // Cleared first, so a later LoadModel sends a new request whatever the outcome.
            mLoading = false;
            UEModel template = obj as UEModel;
            if (template == null || Entity == null)
            {
                UELogMan.LogError("load model error: " + name);
                if (Entity != null)
                {
                    // On failure the entity is marked failed and told its ENTITY part did not
                    // load.
                    Entity.ResStatus = ResStatus.FAILED;
                    Entity.SendModelLoaded(UEMODEL_TYPE.ENTITY, name, null, false);
                }
                return;
            }
            mHoldsModel = true;
            CloneData(template);
            if (string.IsNullOrEmpty(SkeletonPath))
            {
                // With no skeleton path no request is made; OnLoadSkeleton gets null and makes an
                // empty object named after the model.
                OnLoadSkeleton(SkeletonPath, null);
                return;
            }
            BelraVexRoot.ResMgrImp.GetAsset(SkeletonPath, OnLoadSkeleton, Entity.Priority, Entity.StayType, Entity.AsyncType);
        }

        private void OnLoadSkeleton(string name, object obj)
        {
            if (Entity == null)
            {
                return;
            }
            GameObject prefab = obj as GameObject;
            // Set for any delivered object, even one that is not a GameObject.
            mHoldsSkeleton = obj != null;
            Skeleton = prefab == null ? UEGameObjectUtil.NewGameObject(ModelName) : UnityEngine.Object.Instantiate(prefab) as GameObject;
            // Skeleton is assigned before the skins and attachments are put on, because HangOn
            // finds hang points through GetSkeletonTransform, which gives null while there is no
            // skeleton.
            Entity.OnLoadGameObject(Skeleton);
            SetDefaultSkin(SkinModelType.All);
            SetDefaultAttacher();
        }

        internal override void OnEntityLoaded(UEEntityMessageParam param)
        {
            mActionMan.OnEntityLoaded(param);
        }

        internal override void Update()
        {
            mActionMan.Update();
        }

        public override void LateUpdate()
        {
            // Follow moves only FLOAT attachments; the others stay parented to their hang point.
            foreach (KeyValuePair<string, UEModelAttach> pair in mDicAttacher)
            {
                pair.Value.Follow();
            }
        }

        /// <summary>
        /// Only the skeleton and the current skins count; attachments are not checked, and with no
        /// skins the model is loaded once its skeleton exists.
        /// </summary>
        public bool IsLoaded()
        {
            if (Skeleton == null)
            {
                return false;
            }
            for (int i = 0; i < mLstSkin.Count; i++)
            {
                if (!mLstSkin[i].IsLoaded())
                {
                    return false;
                }
            }
            return true;
        }

        #region skins
        public bool SetModelSkin(string name, SkinModelType type)
        {
            // Skins of the same type are removed first, so the new one replaces them.
            RemoveSkin(type);
            UEModelSkin skin = new UEModelSkin();
            skin.SkinType = type.ToString();
            return AddSkin(skin, name);
        }

        public bool SetDefaultSkin(SkinModelType type)
        {
            // With no default skins it returns false and leaves the current skins in place.
            if (mLstDefaultSkin.Count == 0)
            {
                return false;
            }
            RemoveSkin(type);
            bool ret = true;
            for (int i = 0; i < mLstDefaultSkin.Count; i++)
            {
                if (!mLstDefaultSkin[i].IsSkinType(type))
                {
                    continue;
                }
                UEModelSkin skin = new UEModelSkin();
                skin.Owner = this;
                skin.CloneData(mLstDefaultSkin[i]);
                // Each failure clears ret, but the rest of the matching skins still load.
                ret &= AddSkin(skin, mLstDefaultSkin[i].SkinPath);
            }
            return ret;
        }

        private bool AddSkin(UEModelSkin skin, string path)
        {
            skin.Owner = this;
            // Listed before loading starts, so IsLoaded reports false until this skin finishes.
            mLstSkin.Add(skin);
            return skin.LoadModelPart(null, path);
        }

        public void RemoveSkin(SkinModelType type)
        {
            // Walks backward so RemoveAt does not shift entries that are still to be checked.
            for (int i = mLstSkin.Count - 1; i >= 0; i--)
            {
                if (mLstSkin[i].IsSkinType(type))
                {
                    mLstSkin[i].Destroy(true);
                    mLstSkin.RemoveAt(i);
                }
            }
        }
        #endregion

        #region attachers
        public bool SetDefaultAttacher()
        {
            bool ret = true;
            for (int i = 0; i < mLstDefaultAttach.Count; i++)
            {
                UEModelAttach def = mLstDefaultAttach[i];
                ret &= AddObjectAttacher(def.HangerName, def.File, def.HHName, def.CCName);
            }
            return ret;
        }

        public void RemoveDefaultAttacher()
        {
            for (int i = 0; i < mLstDefaultAttach.Count; i++)
            {
                // Removal is by hanger name, so whatever hangs there now goes, even something
                // equipped later on the same hanger.
                RemoveAttacher(mLstDefaultAttach[i].HangerName);
            }
        }

        public bool EquipAttacher(string hanger, string file, string hh, string cc)
        {
            return AddObjectAttacher(hanger, file, hh, cc);
        }

        public bool AddObjectAttacher(string hanger, string file, string hh, string cc)
        {
            if (string.IsNullOrEmpty(hanger) || string.IsNullOrEmpty(file))
            {
                return false;
            }
            // Clears the hanger first, or Dictionary.Add would throw on a duplicate key.
            RemoveAttacher(hanger);
            UEModelAttach attach = new UEModelAttach(this, hanger, hh, cc);
            mDicAttacher.Add(hanger, attach);
            // Visibility is set before loading starts, so the loaded object starts shown or hidden
            // to match.
            attach.SetVisible(mVisibleWithEntity);
            return attach.LoadObject(file);
        }

        public bool AddEntityAttacher(string hanger, UEEntity entity, string hh, string cc)
        {
            if (string.IsNullOrEmpty(hanger) || entity == null)
            {
                return false;
            }
            RemoveAttacher(hanger);
            UEModelAttach attach = new UEModelAttach(this, hanger, hh, cc);
            mDicAttacher.Add(hanger, attach);
            attach.SetEntity(entity);
            // Succeeds as soon as the entity is registered; there is nothing to load.
            return true;
        }

        /// <summary>
        /// What hangs there: the entity, or else the object.
        /// </summary>
        public object GetAttacher(string hanger)
        {
            UEModelAttach attach;
            if (hanger == null || !mDicAttacher.TryGetValue(hanger, out attach))
            {
                return null;
            }
            // When an entity hangs there it is returned rather than the object.
            if (attach.AttachEntity != null)
            {
                return attach.AttachEntity;
            }
            return attach.AttachObject;
        }

        public void RemoveAttacher(string hanger)
        {
            UEModelAttach attach;
            if (hanger != null && mDicAttacher.TryGetValue(hanger, out attach))
            {
                attach.Destroy();
                mDicAttacher.Remove(hanger);
            }
        }

        /// <summary>
        /// Lets go of an attached entity without destroying it.
        /// </summary>
        public bool DettachEntityHanger(string hanger)
        {
            UEModelAttach attach;
            // Fails when the hanger is unknown or holds only an object.
            if (hanger == null || !mDicAttacher.TryGetValue(hanger, out attach) || attach.AttachEntity == null)
            {
                return false;
            }
            // The attachment's Destroy deletes the entity from its scene if the attachment loaded
            // it itself, and otherwise only unparents it.
            attach.Destroy();
            mDicAttacher.Remove(hanger);
            return true;
        }

        public void ChangeAttacherHangPoint(string hanger, string newhh, string newcc, ATTACH_FOLLOW_TYPE follow)
        {
            UEModelAttach attach;
            if (hanger != null && mDicAttacher.TryGetValue(hanger, out attach))
            {
                attach.ChangeHangPoint(newhh, newcc, follow);
            }
        }

        /// <summary>
        /// Shows or hides the attachments with the entity.
        /// </summary>
        public void SetVisibleWithEntity(bool visible)
        {
            mVisibleWithEntity = visible;
            foreach (KeyValuePair<string, UEModelAttach> pair in mDicAttacher)
            {
                // For example with visible true, weapons hidden and hang point "HH_RightHand",
                // that attachment gets false while the others get true.
                pair.Value.SetVisible(visible && !(mHideWeapon && IsWeaponHanger(pair.Key)));
            }
        }

        /// <summary>
        /// Hides the weapons, the attachments hung on hand points ("HH_...Hand...").
        /// </summary>
        public void SetIsHideWeapon(bool hide)
        {
            mHideWeapon = hide;
            // Reapplies the stored visibility so the weapon rule takes effect at once.
            SetVisibleWithEntity(mVisibleWithEntity);
        }

        private bool IsWeaponHanger(string hanger)
        {
            // The indexer throws on an unknown key; it is only called with keys taken from the
            // dictionary itself.
            UEModelAttach attach = mDicAttacher[hanger];
            // A case-sensitive match, so "hand" alone does not count.
            return attach.HHName != null && attach.HHName.Contains("Hand");
        }
        #endregion

        #region skeleton
        public Transform GetSkeletonTransform(string name)
        {
            if (Skeleton == null)
            {
                return null;
            }
            if (string.IsNullOrEmpty(name))
            {
                // A null or empty name means the skeleton root.
                return Skeleton.transform;
            }
            return UEGameObjectUtil.FindChild(Skeleton.transform, name);
        }

        /// <summary>
        /// The hang point whose name starts with "BJ" nearest to pos, else the model itself.
        /// </summary>
        public Transform GetNearestBJHangPoint(Vector3 pos)
        {
            if (Skeleton == null)
            {
                return Entity == null ? null : Entity.transform;
            }
            Transform nearest = Skeleton.transform;
            float best = float.MaxValue;
            // Inactive children are searched as well.
            Transform[] all = Skeleton.GetComponentsInChildren<Transform>(true);
            for (int i = 0; i < all.Length; i++)
            {
                if (!all[i].name.StartsWith("BJ"))
                {
                    continue;
                }
                // Squared distances order the points the same as true distances, without a square
                // root.
                float dist = (all[i].position - pos).sqrMagnitude;
                if (dist < best)
                {
                    best = dist;
                    nearest = all[i];
                }
            }
            // Stays the skeleton root when no child name starts with "BJ".
            return nearest;
        }

        public List<string> GetAnimationClipList()
        {
            List<string> lst = new List<string>();
            // Clips come from the first legacy Animation component under the skeleton; enumerating
            // it yields its states.
            Animation anim = Skeleton == null ? null : Skeleton.GetComponentInChildren<Animation>();
            if (anim == null)
            {
                return lst;
            }
            foreach (AnimationState state in anim)
            {
                lst.Add(state.name);
            }
            return lst;
        }

        public void SetRenderLayer(int layer, string excepthang = "")
        {
            foreach (KeyValuePair<string, UEModelAttach> pair in mDicAttacher)
            {
                // Only attachments change layer, not the skeleton; the default "" matches no key
                // because both add methods reject an empty hanger.
                if (pair.Key == excepthang || pair.Value.AttachTransform == null)
                {
                    continue;
                }
                Transform[] all = pair.Value.AttachTransform.GetComponentsInChildren<Transform>(true);
                for (int i = 0; i < all.Length; i++)
                {
                    all[i].gameObject.layer = layer;
                }
            }
        }

        /// <summary>
        /// The box of the model's renderers around the entity, at unit scale; false when it has
        /// none.
        /// </summary>
        public bool GetModelAABB(ref AABB aabb)
        {
            List<Renderer> renderers = GetActiveRenderer();
            // aabb is left untouched when false is returned.
            if (renderers.Count == 0 || Entity == null)
            {
                return false;
            }
            aabb.Clear();
            Vector3 pos = Entity.Position;
            for (int i = 0; i < renderers.Count; i++)
            {
                // Bounds are in world space, so the entity position is taken off: at (10,0,5), a
                // min of (9,0,4) becomes (-1,0,-1).
                aabb.AddVertex(renderers[i].bounds.min - pos);
                aabb.AddVertex(renderers[i].bounds.max - pos);
            }
            return true;
        }

        public List<Renderer> GetActiveRenderer()
        {
            List<Renderer> lst = new List<Renderer>();
            if (Skeleton != null)
            {
                // false leaves out renderers on inactive objects.
                lst.AddRange(Skeleton.GetComponentsInChildren<Renderer>(false));
            }
            return lst;
        }
        #endregion

        internal override void OnDestroy()
        {
            for (int i = 0; i < mLstSkin.Count; i++)
            {
                mLstSkin[i].Destroy(true);
            }
            mLstSkin.Clear();
            foreach (KeyValuePair<string, UEModelAttach> pair in mDicAttacher)
            {
                pair.Value.Destroy();
            }
            mDicAttacher.Clear();
            mActionMan.Destroy();
            UEResourceMan resmgr = BelraVexRoot.ResMgrImp;
            if (resmgr != null && !string.IsNullOrEmpty(mModelPath))
            {
                // Dropping the callbacks means a load that finishes later does not call back into
                // this destroyed model.
                resmgr.ReleaseAssetCallback(mModelPath, OnLoadModelData);
                resmgr.ReleaseAssetCallback(SkeletonPath, OnLoadSkeleton);
                if (mHoldsModel)
                {
                    // Assets are released only if they were received, so a failed or pending load
                    // is not released.
                    resmgr.ReleaseAsset(mModelPath);
                }
                if (mHoldsSkeleton)
                {
                    resmgr.ReleaseAsset(SkeletonPath);
                }
            }
            mHoldsModel = false;
            mHoldsSkeleton = false;
            Skeleton = null;
        }
    }
}
