/*
 * Prompt for a servant item that can be activated, identified by the item's base config ID, or 0
 * when the item or its config is missing. It stays shown while the host player meets
 * quick_action_lvl_active_servant and the item is not yet activated. Accepting opens the minion
 * dialog on its first tab and the servant property dialog on its collection page.
 */
using UnityEngine;

public class UEQuickActiveServant : UEQuickActionBase
{
    public UEHostServant.ServantItem servantItem;

    public UEQuickActiveServant(UEQuickActionMan quickActionMan) : base(UEQuickActionMan.ActionType.ACTIVE_SERVANT, quickActionMan)
    {
    }

    public override void SetData(object data)
    {
        // Reference cast: null is accepted, any other type throws InvalidCastException.
        servantItem = (UEHostServant.ServantItem)data;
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
                second.ShowCollect();
            }
        }
    }

    public override void SetContent(GameObject obj)
    {
        if (obj != null)
        {
            DlgServantCell cell = obj.GetComponent<DlgServantCell>();
            if (cell != null)
            {
                // The item is marked active only while the cell is built, so the cell draws it as
                // activated; restoring false matters because CanShow returns false for an
                // activated item.
                servantItem.Actived = true;
                cell.Init(servantItem, false);
                servantItem.Actived = false;
            }
        }
    }

    public override uint GetID()
    {
        if (servantItem != null && servantItem.BaseConf != null)
        {
            return servantItem.BaseConf.id;
        }
        return base.GetID();
    }

    public override bool CanShow()
    {
        if (UEDataUtil.GetSpecialIDConfig() != null && UEGlobal.GetHostPlayer() != null &&
           UEGlobal.GetHostPlayer().Level < UEDataUtil.GetSpecialIDConfig().quick_action_lvl_active_servant)
        {
            return false;
        }

        if (servantItem != null && servantItem.Actived)
        {
            return false;            
        }
        return true;
    }
}
