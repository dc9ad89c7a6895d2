using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// Something hung on a model at hang point HH by its own point CC: an object loaded from a
    /// file or another entity. NONE keeps it a child of the hang point; FLOAT leaves it free and
    /// moves it to the hang point every frame.
    /// </summary>
    public class UEModelAttach
    {
        /// <summary>
        /// Shared helper object that free attachments are kept under.
        /// </summary>
        public static GameObject msAttachHelper;

        private UEModel mOwner;
        private bool mOwnsEntity;

        public UEModelAttach(UEModel owner, string hanger, string hh, string cc)
        {
            mOwner = owner;
            HangerName = hanger;
            HHName = hh;
            CCName = cc;
            FollowType = ATTACH_FOLLOW_TYPE.NONE;
        }

        public string HangerName { get; private set; }

        /// <summary>
        /// The object file hung on the model; empty for an entity.
        /// </summary>
        public string File { get; set; }

        public string HHName { get; private set; }

        public string CCName { get; private set; }

        public ATTACH_FOLLOW_TYPE FollowType { get; private set; }

        public UEEntity AttachEntity { get; private set; }

        public GameObject AttachObject { get; private set; }

        public bool Visible { get; private set; }

        public Transform AttachTransform
        {
            get
            {
                if (AttachEntity != null)
                {
                    return AttachEntity.transform;
                }
                return AttachObject == null ? null : AttachObject.transform;
            }
        }

        /// <summary>
        /// Hangs the file on the model: a model file (".mod") as an actor of the scene, any other
        /// as an object made from the prefab.
        /// </summary>
        public bool LoadObject(string file)
        {
            File = file;
            Visible = true;
            UEEntity owner = mOwner == null ? null : mOwner.Entity;
            if (file.EndsWith(".mod") && owner != null && owner.Scene != null)
            {
                UEActorEntity actor = owner.Scene.AddActor(file);
                actor.StayType = owner.StayType;
                actor.Priority = owner.Priority;
                actor.AsyncType = owner.AsyncType;
                actor.OnLoadResource = OnLoadAttachEntity;
                mOwnsEntity = true;
                AttachEntity = actor;
                return actor.Load();
            }
            return BelraVexRoot.ResMgrImp.GetAsset(file, OnLoadObject);
        }

        private void OnLoadAttachEntity(UEEntityMessageParam param)
        {
            if (param.LoadType != UEMODEL_TYPE.ENTITY || AttachEntity == null)
            {
                return;
            }
            AttachEntity.Visible = Visible;
            HangOn();
            if (mOwner != null && mOwner.Entity != null)
            {
                mOwner.Entity.SendModelLoaded(UEMODEL_TYPE.ATTACH, File, null, param.LoadSuccess);
            }
        }

        private void OnLoadObject(string name, object obj)
        {
            GameObject prefab = obj as GameObject;
            if (prefab == null)
            {
                UELogMan.LogError("load attacher error: " + name);
                return;
            }
            AttachObject = Object.Instantiate(prefab) as GameObject;
            AttachObject.SetActive(Visible);
            HangOn();
            if (mOwner != null && mOwner.Entity != null)
            {
                mOwner.Entity.SendModelLoaded(UEMODEL_TYPE.ATTACH, name, null, true);
            }
        }

        public void SetEntity(UEEntity entity)
        {
            AttachEntity = entity;
            Visible = true;
            HangOn();
        }

        public void ChangeHangPoint(string hh, string cc, ATTACH_FOLLOW_TYPE follow)
        {
            HHName = hh;
            CCName = cc;
            FollowType = follow;
            HangOn();
        }

        /// <summary>
        /// Puts the attachment's CC point on the model's HH point.
        /// </summary>
        public void HangOn()
        {
            Transform trans = AttachTransform;
            Transform point = mOwner == null ? null : mOwner.GetSkeletonTransform(HHName);
            if (trans == null || point == null)
            {
                return;
            }
            if (FollowType == ATTACH_FOLLOW_TYPE.FLOAT)
            {
                if (msAttachHelper == null)
                {
                    msAttachHelper = UEGameObjectUtil.NewGameObject("AttachHelper");
                }
                trans.parent = msAttachHelper.transform;
                Follow();
                return;
            }
            trans.parent = point;
            trans.localRotation = Quaternion.identity;
            trans.localPosition = Vector3.zero;
            Transform cc = string.IsNullOrEmpty(CCName) ? null : UEGameObjectUtil.FindChild(trans, CCName);
            if (cc != null)
            {
                trans.position += point.position - cc.position;
            }
        }

        /// <summary>
        /// A free attachment moves to its hang point.
        /// </summary>
        public void Follow()
        {
            if (FollowType != ATTACH_FOLLOW_TYPE.FLOAT)
            {
                return;
            }
            Transform point = mOwner == null ? null : mOwner.GetSkeletonTransform(HHName);
            if (point != null && AttachTransform != null)
            {
                AttachTransform.position = point.position;
                AttachTransform.rotation = point.rotation;
            }
        }

        public Vector3 GetAttachPos()
        {
            return AttachTransform == null ? Vector3.zero : AttachTransform.position;
        }

        public void SetAttachPos(Vector3 pos)
        {
            if (AttachTransform != null)
            {
                AttachTransform.position = pos;
            }
        }

        public void SetAttachDir(Vector3 dir)
        {
            if (AttachTransform != null && dir != Vector3.zero)
            {
                AttachTransform.forward = dir;
            }
        }

        /// <summary>
        /// Where a surrounding attachment circles: the hang point, or the model's own position
        /// when ground is set or there is no hang point.
        /// </summary>
        public Vector3 GetSurroundTargetPos(bool ground)
        {
            Transform point = mOwner == null ? null : mOwner.GetSkeletonTransform(HHName);
            if (!ground && point != null)
            {
                return point.position;
            }
            return mOwner != null && mOwner.Entity != null ? mOwner.Entity.Position : Vector3.zero;
        }

        public void SetVisible(bool visible)
        {
            Visible = visible;
            if (AttachEntity != null)
            {
                AttachEntity.Visible = visible;
            }
            else if (AttachObject != null)
            {
                AttachObject.SetActive(visible);
            }
        }

        /// <summary>
        /// Takes the attachment off; a loaded object is destroyed, an entity is only let go.
        /// </summary>
        public void Destroy()
        {
            if (!mOwnsEntity && !string.IsNullOrEmpty(File) && BelraVexRoot.ResMgrImp != null)
            {
                BelraVexRoot.ResMgrImp.ReleaseAssetCallback(File, OnLoadObject);
                BelraVexRoot.ResMgrImp.ReleaseAsset(File);
            }
            if (AttachObject != null)
            {
                UEGameObjectUtil.Destroy(AttachObject, false);
                AttachObject = null;
            }
            if (AttachEntity != null && mOwnsEntity)
            {
                if (AttachEntity.Scene != null)
                {
                    AttachEntity.Scene.DelEntity(AttachEntity);
                }
            }
            else if (AttachEntity != null && AttachEntity.transform != null)
            {
                AttachEntity.transform.parent = null;
            }
            AttachEntity = null;
            mOwnsEntity = false;
        }
    }
}
