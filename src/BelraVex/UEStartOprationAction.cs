/*
 * Moves an attachment between hang points of the action owner's model, using names from the
 * action's start-operation data and follow type NONE. A ChangeHanger request is applied at once
 * after triggering; otherwise the flag defers it to BeginAction. OnDestroy clears the flag.
 */
namespace BelraVex
{
    public class UEStartOprationAction : UEActionBase
    {
        public UEStartOprationAction()
            : base(UEActionType.StartOpration) { }

        /// <summary>
        /// Clearing the flag after an immediate apply stops the change from being applied twice.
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
        internal void ChangeAttacherHangPoint()
        {
            if (Entity == null)
            {
                return;
            }
            UEModel model = ActionBar.Owner as UEModel;
            UEActionStartOprationData attachData = GetData<UEActionStartOprationData>();
            // A missing model or missing data is logged as an error, and the method returns
            // without changing anything.
            if (model == null || attachData == null)
            {
                UELogMan.LogError("ChangeAttacherHangPoint error: model: " + model + " data: " + attachData, LoggerFile.LF_DEFAULT);
                return;
            }
            model.ChangeAttacherHangPoint(attachData.AttachName, attachData.AttachedNode, attachData.AttachNode, ATTACH_FOLLOW_TYPE.NONE);
        }
        protected bool mCanChangeHanger;
    }
}
