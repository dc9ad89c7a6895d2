/*
 * Shows or hides the actor model's attachments through UEModel.SetVisibleWithEntity. BeginAction
 * applies the opposite of Hide once and disables itself. When Recover is set, OnDestroy applies
 * Hide itself, which undoes that change. With both defaults true, attachments are hidden at the
 * start and shown again at the end. Non-actor entities have no model, so nothing changes for them.
 */
using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// 挂件隐藏Action
    /// </summary>
    [UEDisplayName("挂件隐藏"), UEActionTypeName(UEActionType.AttachVisible)]
    public class UEActionAttachHide : UEActionComponent
    {
        [UEDisplayName("是否隐藏挂件")]
        public bool Hide
        {
            get { return mHide; }
            set { mHide = value; }
        }
        [UEDisplayName("是否结束时恢复隐藏的挂件")]
        public bool Recover
        {
            get { return mRecover; }
            set { mRecover = value; }
        }
        /// <summary>
        /// Reapplies the start-of-action visibility, but only after the action has been triggered;
        /// before that it does nothing.
        /// </summary>
        public void ResetHideAction()
        {
            if (mTriggered)
            {
                UEModel model = GetModel();
                if (model == null)
                {
                    return;
                }
                model.SetVisibleWithEntity(!mHide);
            }
        }
        public UEActionAttachHide()
            : base(UEActionType.AttachVisible)
        {

        }
        /// <summary>
        /// Returns false when no model is available, whatever the base returned.
        /// </summary>
        internal override bool BeginAction()
        {
            base.BeginAction();
            UEModel model = GetModel();
            if (model == null)
            {
                return false;
            }
            model.SetVisibleWithEntity(!mHide);
            Enable = false;
            return true;
        }
        internal override void OnDestroy()
        {
            base.OnDestroy();
            UEModel model = GetModel();
            if (model == null)
            {
                return;
            }
            if (mRecover)
            {
                model.SetVisibleWithEntity(mHide);
            }
        }
        /// <summary>
        /// The source must be a UEActionAttachHide, or the as-cast gives null and the field read
        /// throws.
        /// </summary>
        internal override bool CloneData(UEActionComponent clone)
        {
            if (!base.CloneData(clone))
            {
                return false;
            }
            mHide = (clone as UEActionAttachHide).mHide;
            mRecover = (clone as UEActionAttachHide).mRecover;
            return true;
        }
        /// <summary>
        /// Field order is Hide then Recover, matching Save, and the version is not consulted.
        /// </summary>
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
            mHide = fs.Reader.ReadBoolean();
            mRecover = fs.Reader.ReadBoolean();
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
            fs.Writer.Write(mHide);
            fs.Writer.Write(mRecover);
            return true;
        }

        /// <summary>
        /// Returns null for entities that are not UEActorEntity, and callers treat that as nothing
        /// to do.
        /// </summary>
        protected UEModel GetModel()
        {
            UEActorEntity actorEnt = Entity as UEActorEntity;
            if (actorEnt == null)
            {
                return null;
            }
            return actorEnt.Model;
        }
        protected bool mRecover = true;
        protected bool mHide = true;
    }
}
