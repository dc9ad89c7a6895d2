/*
 * Moves an attachment, by default the right-hand weapon, between hang points on the action owner's
 * model. A hanger change is requested through ChangeHanger. If the action has already triggered,
 * the change is applied at once; otherwise the mCanChangeHanger flag defers it to BeginAction.
 * OnDestroy clears the flag, so a later run starts with no pending request. The three names are
 * saved and loaded as strings in a fixed order.
 */
using UnityEngine;

namespace BelraVex
{
    /// <summary>
	/// 挂件回归手部Action
	/// </summary>
	/// 
    [UEDisplayName("武器回归手部"), UEActionTypeName(UEActionType.AttachHoming)]
    public class UEActionAttachHoming : UEActionComponent
    {
        [UEPropertyShow(UEPropertyShowType.ReadOnly), UEEditorField(UEEditorFieldTypes.AttachHanger), UEDisplayName("挂件名称")]
        public string AttachName
        {
            get { return mAttachName; }
            set { mAttachName = value; }
        }
        [UEDisplayName("CC挂点名称")]
        public string AttachNode
        {
            get { return mAttachNode; }
            set { mAttachNode = value; }
        }
        [UEDisplayName("HH挂点名称")]
        public string AttachedNode
        {
            get { return mAttachedNode; }
            set { mAttachedNode = value; }
        }

        public UEActionAttachHoming()
            : base(UEActionType.AttachHoming)
        {

        }
        /// <summary>
        /// Clearing the flag after applying immediately keeps the same request from being applied a
        /// second time.
        /// </summary>
        internal override void ChangeHanger()
        {
            mCanChangeHanger = true;
            if (mTriggered)
            {
                ChangeAttacherHangPoint();
                mCanChangeHanger = false;
            }
        }
        internal override bool BeginAction()
        {
            base.BeginAction();
            if (mCanChangeHanger)
            {
                ChangeAttacherHangPoint();
            }
            return true;
        }
        internal override void OnDestroy()
        {
            base.OnDestroy();
            mCanChangeHanger = false;
        }
        /// <summary>
        /// Uses the action's Owner as the model, not the entity, and does nothing when either is
        /// missing. The follow type is FLOAT.
        /// </summary>
        internal void ChangeAttacherHangPoint()
        {
            if (Entity == null)
            {
                return;
            }
            UEModel model = EntityAct.Owner as UEModel;
            if (model == null)
            {
                return;
            }
            // Arguments go as attachment, then HH node, then CC node. This matches the order Load
            // and Save use, which differs from the order the properties are declared in.
            model.ChangeAttacherHangPoint(AttachName, AttachedNode, AttachNode, ATTACH_FOLLOW_TYPE.FLOAT);
        }
        internal override bool CloneData(UEActionComponent clone)
        {
            if (!base.CloneData(clone))
            {
                return false;
            }
            AttachName = (clone as UEActionAttachHoming).AttachName;
            AttachedNode = (clone as UEActionAttachHoming).AttachedNode;
            AttachNode = (clone as UEActionAttachHoming).AttachNode;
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
            // Read order must mirror Save: AttachName, AttachedNode, AttachNode.
            AttachName = EditSLBinary.LoadString(fs);
            AttachedNode = EditSLBinary.LoadString(fs);
            AttachNode = EditSLBinary.LoadString(fs);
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
            EditSLBinary.SaveString(fs, AttachName);
            EditSLBinary.SaveString(fs, AttachedNode);
            EditSLBinary.SaveString(fs, AttachNode);
            return true;
        }

        /// <summary>
        /// Set by ChangeHanger and consumed by BeginAction. It starts false, so a fresh action
        /// changes nothing until a request arrives.
        /// </summary>
        protected bool mCanChangeHanger;
        protected string mAttachName = "RightHand";
        protected string mAttachedNode = "HH_RightHandWeapon";
        protected string mAttachNode = "CC_Weapon";
    }
}
