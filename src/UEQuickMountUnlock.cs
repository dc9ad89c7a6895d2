/*
 * Prompt for a newly unlocked mount, keyed by the mount ID given as a boxed uint, which is also
 * its ID for duplicate checks. It shows only while the host player meets
 * quick_action_lvl_unlock_mount. Accepting opens the minion dialog on its second tab, picks the
 * panel matching the mount's display type and selects the mount.
 */
using UnityEngine;
using BelraVex;

public class UEQuickMountUnLock : UEQuickActionBase
{
    public uint mountID;

    public UEQuickMountUnLock(UEQuickActionMan quickActionMan) : base(UEQuickActionMan.ActionType.MOUNT_UNLOCK, quickActionMan)
    {
    }

    public override void SetData(object data)
    {
        mountID = (uint)data;
    }

    public override void DoAction()
    {
        DlgMinionMain dlg = UEGlobal.GetUIMan().OpenDialog<DlgMinionMain>(false);
        if (dlg != null)
        {
            if (dlg._gridViewTab != null)
            {
                // Second tab, where the servant prompts select index 0.
                dlg._gridViewTab.SelectCell(1, true);
            }
            UEHostMount host = UEGlobal.GetHostMount();
            if (host != null)
            {
                // The display type picks the panel below; SelectPanel is called only for types in
                // the range from MountDisPlay_Normal up to MountDisPlay_Max, excluded.
                MountDisPlayType type = host.GetMountDisPlayType((int)mountID);
                DlgMountSecondPage second = UEGlobal.GetUIMan().GetDialog<DlgMountSecondPage>();
                if (second != null && type >= MountDisPlayType.MountDisPlay_Normal && type < MountDisPlayType.MountDisPlay_Max)
                {
                    second.SelectPanel((int)type, 0);
                }
                DlgMount mount = UEGlobal.GetUIMan().GetDialog<DlgMount>();
                if (mount != null)
                {                  
                    mount.Select(mountID);
                }
            }            
        }
    }

    public override uint GetID()
    {
        return mountID;
    }

    public override bool CanShow()
    {
        if (UEDataUtil.GetSpecialIDConfig() != null && UEGlobal.GetHostPlayer() != null &&
            UEGlobal.GetHostPlayer().Level < UEDataUtil.GetSpecialIDConfig().quick_action_lvl_unlock_mount)
        {
            return false;
        }
        return true;
    }
}
