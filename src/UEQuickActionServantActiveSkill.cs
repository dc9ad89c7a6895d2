/*
 * Prompt for a servant shape that the host servant can now unlock. Its ID is the shape ID, so only
 * one prompt per shape is queued. It drops itself once the shape can no longer be unlocked.
 * Accepting opens the minion dialog on its first tab and the servant property dialog on its shape
 * page.
 */
using UnityEngine;
using BelraVex;

public class UEQuickActionServantActiveSkill : UEQuickActionBase
{
    private uint mShapeID;

    public UEQuickActionServantActiveSkill(UEQuickActionMan quickActionMan) : base(UEQuickActionMan.ActionType.UNLOCK_SERVANT_ACTIVE_SKILL, quickActionMan)
    {
    }

    public override void SetData(object data)
    {
        // Unboxing needs a boxed uint here; a boxed int throws InvalidCastException.
        mShapeID = (uint)data;
    }

    public override void DoAction()
    {
        DlgMinionMain dlg = UEGlobal.GetUIMan().OpenDialog<DlgMinionMain>(false);
        if (dlg != null)
        {
            if (dlg._gridViewTab != null)
            {
                dlg._gridViewTab.SelectCell(0, true);
            }
            DlgServantPropertyMain second = UEGlobal.GetUIMan().OpenDialog<DlgServantPropertyMain>(false);
            if (second != null && second._gridViewTab != null)
            {
                second.ShowShape();
            }
        }
    }

    public override void SetContent(GameObject obj)
    {
        if (obj != null)
        {         
        }
    }

    public override uint GetID()
    {
        return mShapeID;
    }

    public override bool CanShow()
    {
        // False when there is no host servant.
        if (UEGlobal.GetHostServant() != null && UEGlobal.GetHostServant().CanUnlockServantShape(mShapeID))
        {
            return true;
        }
        return false;
    }
}
