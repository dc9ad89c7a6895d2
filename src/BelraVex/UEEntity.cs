/*
 * Keeps an entity's place, parent, layer and visibility in fields until its GameObject exists,
 * then moves them onto the transform. Load asks the resource manager for the prefab named
 * PathName, or makes an empty object at once when there is no name; OnLoadGameObject takes the
 * result, applies the kept state, marks the entity OK, measures its box and calls SendModelLoaded.
 * SendModelLoaded tells the skin action, the caller, every component and OnLoadResource, in that
 * order. The scene drives Update and LateUpdate, which reach the components, the material manager
 * and the hit shake. OnDestroy undoes it all: it destroys bound effects and components, lets go of
 * the asset and destroys the GameObject.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// An object of the scene: a GameObject made from its resource, its parts (components), the
    /// effects bound to it and its material effects. The scene creates, updates and destroys it.
    /// </summary>
    public class UEEntity
    {
        /// <summary>
        /// One counter for every entity and subclass; each constructor pre-increments it, so the
        /// first GUID is 1 and no two entities made in one run share a GUID.
        /// </summary>
        private static long msGUID = 0;

        protected List<UEEntityComponent> mLstComponent = new List<UEEntityComponent>();
        protected List<EffectParam> mLstEffect = new List<EffectParam>();
        protected GameObject mGameObject;
        protected Vector3 mScale = Vector3.one;
        protected AABB mAABB = new AABB();
        protected bool mVisible = true;
        protected int mLayer;
        private MaterialMan mMaterialMan;
        /// <summary>
        /// GetAABBInWorld fills and returns this same instance on every call, so a caller that
        /// keeps the box sees it change on the next call.
        /// </summary>
        private AABB mWorldAABB = new AABB();
        /// <summary>
        /// mParent, mPosition, mRotation and mLocalPosition hold values set before the GameObject
        /// exists; the getters fall back to them while transform is null.
        /// </summary>
        private Transform mParent;
        private Vector3 mPosition = Vector3.zero;
        private Quaternion mRotation = Quaternion.identity;
        private Vector3 mLocalPosition = Vector3.zero;
        private Action mLoadSkinAction;
        /// <summary>
        /// True only after a prefab was instantiated, so OnDestroy releases the asset once, and
        /// never for an empty object or a failed load.
        /// </summary>
        private bool mHoldsAsset;
        /// <summary>
        /// mShakeTime counts down from SHAKE_TIME; mShakeBase is the local position the shake
        /// swings about and returns to.
        /// </summary>
        private float mShakeTime;
        private Vector3 mShakeBase;
        /// <summary>
        /// With these values the offset is sin(t * 60) * 0.05, so it stays within 0.05 units; over
        /// 0.2 seconds the angle runs through 12 radians, about two full swings.
        /// </summary>
        private const float SHAKE_TIME = 0.2f;
        private const float SHAKE_SPEED = 60.0f;
        private const float SHAKE_RANGE = 0.05f;

        public UEEntity()
        {
            GUID = ++msGUID;
            PathName = string.Empty;
            StayType = ASSET_STAY_TYPE.USE_LIFE;
            Priority = LOADPRIORITY.NORMAL;
            AsyncType = LOAD_ASYNC.ASYNC;
            LoadType = UEENTITY_LOAD_TYPE.NONE;
            ResStatus = ResStatus.NONE;
            mMaterialMan = new MaterialMan(this);
        }

        public long GUID { get; private set; }

        public long ID { get; set; }

        public int EntityType { get; set; }

        public string PathName { get; set; }

        public UEScene Scene { get; internal set; }

        public ASSET_STAY_TYPE StayType { get; set; }

        public LOADPRIORITY Priority { get; set; }

        public LOAD_ASYNC AsyncType { get; set; }

        public UEENTITY_LOAD_TYPE LoadType { get; set; }

        public ResStatus ResStatus { get; protected internal set; }

        /// <summary>
        /// Set once the scene has started the load that an actor's first Load call put off.
        /// </summary>
        internal bool LoadStarted { get; set; }

        public MaterialMan MaterialMan { get { return mMaterialMan; } }

        /// <summary>
        /// Called for every part of the entity that finishes loading.
        /// </summary>
        public Action<UEEntityMessageParam> OnLoadResource;

        public GameObject GameObject { get { return mGameObject; } }

        public Transform transform
        {
            get
            {
                return mGameObject == null ? null : mGameObject.transform;
            }
        }

        public Transform Parent
        {
            get
            {
                // Once loaded the real transform parent is read, not the kept field.
                return transform == null ? mParent : transform.parent;
            }
            set
            {
                mParent = value;
                // The entity keeps its local place, so it stands where its parent object stands.
                if (transform != null)
                {
                    transform.SetParent(value, false);
                }
            }
        }

        public int Layer
        {
            get
            {
                return mLayer;
            }
            set
            {
                mLayer = value;
                if (mGameObject != null)
                {
                    // Without a GameObject the layer is only stored; OnLoadGameObject applies
                    // mLayer later.
                    SetRenderLayer(value);
                }
            }
        }

        public bool Visible
        {
            get
            {
                return mVisible;
            }
            set
            {
                mVisible = value;
                if (mGameObject != null)
                {
                    // Stored when not yet loaded; OnLoadGameObject calls SetActive with mVisible.
                    mGameObject.SetActive(value);
                }
            }
        }

        public Vector3 Position
        {
            get
            {
                return transform == null ? mPosition : transform.position;
            }
            set
            {
                mPosition = value;
                if (transform != null)
                {
                    transform.position = value;
                }
            }
        }

        public Vector3 LocalPosition
        {
            get
            {
                return transform == null ? mLocalPosition : transform.localPosition;
            }
            set
            {
                mLocalPosition = value;
                if (transform != null)
                {
                    transform.localPosition = value;
                }
            }
        }

        /// <summary>
        /// Set when the name shown over the entity's head has to be built again.
        /// </summary>
        public bool UpdateHeadName { get; set; }

        public Quaternion Rotation
        {
            get
            {
                return transform == null ? mRotation : transform.rotation;
            }
            set
            {
                mRotation = value;
                if (transform != null)
                {
                    transform.rotation = value;
                }
            }
        }

        public Vector3 Direction
        {
            get
            {
                return transform == null ? Vector3.forward : transform.forward;
            }
            set
            {
                // A zero vector has no direction for LookRotation, so it is ignored and the
                // rotation stays as it was.
                if (value != Vector3.zero)
                {
                    Rotation = Quaternion.LookRotation(value);
                }
            }
        }

        public Vector3 Scale
        {
            get
            {
                return mScale;
            }
            set
            {
                mScale = value;
                if (transform != null)
                {
                    // GetEntityScale is virtual, so a subclass can put a different scale on the
                    // transform than the stored mScale.
                    transform.localScale = GetEntityScale();
                }
            }
        }

        public T AddComponent<T>() where T : UEEntityComponent, new()
        {
            // Entity is set before OnAdd so the component can already reach its entity there;
            // several components of one type can be added.
            T comp = new T();
            comp.Entity = this;
            mLstComponent.Add(comp);
            comp.OnAdd();
            return comp;
        }

        public T GetComponent<T>() where T : UEEntityComponent
        {
            // The first component in adding order that is T or derives from it wins.
            for (int i = 0; i < mLstComponent.Count; i++)
            {
                T comp = mLstComponent[i] as T;
                if (comp != null)
                {
                    return comp;
                }
            }
            return null;
        }

        public virtual bool IsLoaded()
        {
            return ResStatus == ResStatus.OK;
        }

        /// <summary>
        /// Makes the GameObject from the prefab named PathName, or an empty one when there is no
        /// name; a failed load leaves the entity FAILED.
        /// </summary>
        public virtual bool Load()
        {
            // A loaded or loading entity returns true without a second request, so repeated calls
            // are harmless.
            if (IsLoaded())
            {
                return true;
            }
            if (ResStatus == ResStatus.LOADING)
            {
                return true;
            }
            // Set before the request: if the resource manager calls back at once, OnLoadGameObject
            // sets OK, and setting LOADING after the call would overwrite it.
            ResStatus = ResStatus.LOADING;
            if (string.IsNullOrEmpty(PathName) || BelraVexRoot.ResMgr == null)
            {
                // No name or no resource manager gives an empty GameObject at once, and the entity
                // is OK.
                OnLoadGameObject(null);
                return true;
            }
            return BelraVexRoot.ResMgr.GetAsset(PathName, OnLoadEntityAsset, Priority, StayType, AsyncType);
        }

        private void OnLoadEntityAsset(string name, object obj)
        {
            GameObject prefab = obj as GameObject;
            if (prefab == null)
            {
                // FAILED is neither loaded nor loading, so a later Load call asks for the asset
                // again; the failure still goes out with success false.
                ResStatus = ResStatus.FAILED;
                UELogMan.LogError("load entity error: " + name);
                SendModelLoaded(UEMODEL_TYPE.ENTITY, name, null, false);
                return;
            }
            mHoldsAsset = true;
            OnLoadGameObject(UnityEngine.Object.Instantiate(prefab) as GameObject);
        }

        /// <summary>
        /// Takes obj, or a new empty object, as the entity's GameObject and applies the state set
        /// while it was loading.
        /// </summary>
        protected internal void OnLoadGameObject(GameObject obj)
        {
            // Read before the old object is replaced: these getters read the old transform when
            // there is one, else the kept fields, so a reload keeps the entity where it was.
            Vector3 pos = Position;
            Quaternion rot = Rotation;
            Transform parent = Parent;
            // The old object is destroyed unless the same object is passed in again.
            if (mGameObject != null && mGameObject != obj)
            {
                UEGameObjectUtil.Destroy(mGameObject, false);
            }
            mGameObject = obj != null ? obj : UEGameObjectUtil.NewGameObject(string.IsNullOrEmpty(PathName) ? "Entity" : PathName);
            transform.parent = parent;
            transform.position = pos;
            transform.rotation = rot;
            transform.localScale = GetEntityScale();
            SetRenderLayer(mLayer);
            mGameObject.SetActive(mVisible);
            // OK is set before the box and the message, so IsLoaded, which fills IsAllLoaded, is
            // true for a plain entity when components hear of it.
            ResStatus = ResStatus.OK;
            UpdateModelAABB();
            SendModelLoaded(UEMODEL_TYPE.ENTITY, PathName, null, true);
        }

        /// <summary>
        /// Tells the entity's parts and its owner that a part has loaded.
        /// </summary>
        public void SendModelLoaded(UEMODEL_TYPE type, string path, Action<UEEntityMessageParam> callback, bool success = true)
        {
            UEEntityMessageParam param = new UEEntityMessageParam(type);
            param.Path = path;
            param.LoadSuccess = success;
            // IsLoaded is virtual, so a subclass with more parts can report false here while
            // single parts arrive.
            param.IsAllLoaded = IsLoaded();
            // The skin action runs only for SKIN_LOAD messages, and before the caller, the
            // components and OnLoadResource.
            if (type == UEMODEL_TYPE.SKIN_LOAD && mLoadSkinAction != null)
            {
                mLoadSkinAction();
            }
            if (callback != null)
            {
                callback(param);
            }
            for (int i = 0; i < mLstComponent.Count; i++)
            {
                mLstComponent[i].OnEntityLoaded(param);
            }
            if (OnLoadResource != null)
            {
                OnLoadResource(param);
            }
        }

        internal virtual void Update()
        {
            // Components run first, then material changes, then the shake, which writes
            // LocalPosition last.
            for (int i = 0; i < mLstComponent.Count; i++)
            {
                mLstComponent[i].Update();
            }
            mMaterialMan.Update();
            UpdateShake();
        }

        public virtual void LateUpdate()
        {
            for (int i = 0; i < mLstComponent.Count; i++)
            {
                mLstComponent[i].LateUpdate();
            }
        }

        /// <summary>
        /// The child of the entity with that name; an empty name is the entity itself.
        /// </summary>
        public virtual Transform GetTransform(string name)
        {
            if (transform == null)
            {
                return null;
            }
            if (string.IsNullOrEmpty(name))
            {
                return transform;
            }
            return UEGameObjectUtil.FindChild(transform, name);
        }

        /// <summary>
        /// The hang point an effect binds to, else the entity itself.
        /// </summary>
        public Transform GetBindPoint(string name)
        {
            Transform point = GetTransform(name);
            return point != null ? point : transform;
        }

        /// <summary>
        /// Puts the entity and its children, but for the excepted hang point, on the layer.
        /// </summary>
        public virtual void SetRenderLayer(int layer, string excepthang = "")
        {
            if (mGameObject == null)
            {
                return;
            }
            // An empty name, or a hang point that is not found, excepts nothing, and the whole
            // tree gets the layer.
            Transform except = string.IsNullOrEmpty(excepthang) ? null : GetTransform(excepthang);
            SetLayerRecursively(transform, layer, except);
        }

        private static void SetLayerRecursively(Transform trans, int layer, Transform except)
        {
            // Returning here leaves the excepted hang point and all its children on their old
            // layers.
            if (trans == except)
            {
                return;
            }
            trans.gameObject.layer = layer;
            for (int i = 0; i < trans.childCount; i++)
            {
                SetLayerRecursively(trans.GetChild(i), layer, except);
            }
        }

        /// <summary>
        /// The local box is the entity's extent at unit scale: the bounds of its renderers.
        /// </summary>
        protected virtual void UpdateModelAABB()
        {
            mAABB.Clear();
            List<Renderer> renderers = GetActiveRenderer();
            for (int i = 0; i < renderers.Count; i++)
            {
                // Renderer bounds are in world space; subtracting Position makes them relative to
                // the entity, e.g. bounds min (10, 0, 5) with the entity at (10, 0, 5) gives (0,
                // 0, 0).
                mAABB.AddVertex(renderers[i].bounds.min - Position);
                mAABB.AddVertex(renderers[i].bounds.max - Position);
            }
            // A placeholder without renderers stands as big as a character.
            if (renderers.Count == 0)
            {
                // The placeholder box is 0.8 units wide and deep and 1.8 tall, standing from the
                // entity's feet.
                mAABB.AddVertex(new Vector3(-0.4f, 0f, -0.4f));
                mAABB.AddVertex(new Vector3(0.4f, 1.8f, 0.4f));
            }
            SetAABB();
        }

        protected void SetAABB()
        {
            // GetAABBInWorld reads Center and Extents, so they are derived here from the vertices
            // just added.
            mAABB.CompleteCenterExts();
        }

        /// <summary>
        /// The local box moved to the entity's position and scaled by its scale.
        /// </summary>
        public AABB GetAABBInWorld()
        {
            Vector3 scale = GetEntityScale();
            // E.g. local center (0, 0.9, 0), scale 2 and position (5, 0, 5) give a world center of
            // (5, 1.8, 5), and the extents double.
            mWorldAABB.Center = Position + Vector3.Scale(mAABB.Center, scale);
            mWorldAABB.Extents = Vector3.Scale(mAABB.Extents, scale);
            mWorldAABB.CompleteMinsMaxs();
            return mWorldAABB;
        }

        internal virtual Vector3 GetEntityScale()
        {
            return mScale;
        }

        internal virtual List<Renderer> GetActiveRenderer()
        {
            List<Renderer> lst = new List<Renderer>();
            if (mGameObject != null)
            {
                // Inactive objects are left out, so an entity hidden when it loads yields no
                // renderers and gets the placeholder box.
                lst.AddRange(mGameObject.GetComponentsInChildren<Renderer>(false));
            }
            return lst;
        }

        /// <summary>
        /// Loads the effect of the param bound to its transform or hang point and returns its id,
        /// or -1; the entity destroys it with itself unless it is removed first.
        /// </summary>
        public long AddEffect(EffectParam param)
        {
            if (param == null || BelraVexRoot.EffectMan == null)
            {
                return -1;
            }
            param.Effect = BelraVexRoot.EffectMan.LoadEffect(param.Name, param.EffectLv, LOADPRIORITY.NORMAL, param.StayType);
            if (param.Effect == null)
            {
                // No effect came back from the effect manager, so nothing is bound or kept and the
                // caller gets -1.
                return -1;
            }
            Transform bind = param.BindTransform != null ? param.BindTransform : GetBindPoint(param.BindPoint);
            // A following effect is parented to the bind point; otherwise it goes under no parent
            // and only copies the bind point's pose once.
            param.Effect.Reset(param.FollowBindPoint ? bind : null);
            if (!param.FollowBindPoint && bind != null)
            {
                param.Effect.Position = bind.position;
                param.Effect.Rotation = bind.rotation;
            }
            // Visibility is copied only now; a later change to the entity's Visible does not reach
            // the effect.
            param.Effect.Visible = Visible;
            mLstEffect.Add(param);
            // For an effect made by the shown UEEffect constructor this id is its GUID.
            return param.Effect.ID;
        }

        /// <summary>
        /// Removes the effect AddEffect returned the id of.
        /// </summary>
        public void RemoveEffect(long id)
        {
            for (int i = 0; i < mLstEffect.Count; i++)
            {
                // Only the first effect with this id is removed and destroyed; an unknown id does
                // nothing.
                if (mLstEffect[i].Effect != null && mLstEffect[i].Effect.ID == id)
                {
                    EffectParam param = mLstEffect[i];
                    mLstEffect.RemoveAt(i);
                    param.Destroy();
                    return;
                }
            }
        }

        public void StopAllMaterialChanges()
        {
            mMaterialMan.StopAllMaterialChanges();
        }

        /// <summary>
        /// Shakes the entity about its place for a moment, as when it is hit.
        /// </summary>
        public void ShakeEntity()
        {
            if (mShakeTime <= 0.0f)
            {
                // The base is taken only when no shake is running, so a hit during a shake
                // restarts the timer without taking a shaken position as the new base.
                mShakeBase = LocalPosition;
            }
            mShakeTime = SHAKE_TIME;
        }

        private void UpdateShake()
        {
            if (mShakeTime <= 0.0f)
            {
                return;
            }
            mShakeTime -= Time.deltaTime;
            if (mShakeTime <= 0.0f)
            {
                // When time runs out the entity goes back exactly to its base.
                LocalPosition = mShakeBase;
                return;
            }
            float swing = Mathf.Sin(mShakeTime * SHAKE_SPEED) * SHAKE_RANGE;
            // The swing moves along the entity's forward direction.
            LocalPosition = mShakeBase + Direction * swing;
        }

        /// <summary>
        /// Called each time a skin of the entity has loaded.
        /// </summary>
        public void SetLoadSkinAction(Action action)
        {
            mLoadSkinAction = action;
        }

        internal virtual void OnDestroy()
        {
            // Effects go first, then components, then material changes, then the asset and last
            // the GameObject.
            for (int i = 0; i < mLstEffect.Count; i++)
            {
                mLstEffect[i].Destroy();
            }
            mLstEffect.Clear();
            for (int i = 0; i < mLstComponent.Count; i++)
            {
                mLstComponent[i].OnDestroy();
            }
            mLstComponent.Clear();
            mMaterialMan.StopAllMaterialChanges();
            if (BelraVexRoot.ResMgr != null && !string.IsNullOrEmpty(PathName))
            {
                // The load callback is released even when nothing was instantiated, since a load
                // may still be pending; the asset itself only when mHoldsAsset says this entity
                // took it.
                BelraVexRoot.ResMgr.ReleaseAssetCallback(PathName, OnLoadEntityAsset);
                if (mHoldsAsset)
                {
                    BelraVexRoot.ResMgr.ReleaseAsset(PathName);
                    mHoldsAsset = false;
                }
            }
            if (mGameObject != null)
            {
                UEGameObjectUtil.Destroy(mGameObject, false);
                mGameObject = null;
            }
            // With NONE and no scene, a later Load starts from scratch.
            ResStatus = ResStatus.NONE;
            Scene = null;
        }
    }
}
