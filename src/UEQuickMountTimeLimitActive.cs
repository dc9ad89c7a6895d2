/*
 * Prompt for a time-limited mount activation, keyed by the mount ID given as a boxed uint, which
 * is also its ID. Accepting opens the minion dialog on its second tab. It then moves the mount
 * page to the panel for that mount's display type and selects the mount.
 */
using UnityEngine;
using BelraVex;

public class UEQuickMountTimeLimitActive : UEQuickActionBase
{
    public uint mountID;

    public UEQuickMountTimeLimitActive(UEQuickActionMan quickActionMan) : base(UEQuickActionMan.ActionType.MOUNT_TIME_LIMIT_ACTIVE, quickActionMan)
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
                dlg._gridViewTab.SelectCell(1, true);
            }
            UEHostMount host = UEGlobal.GetHostMount();
            if (host != null)
            {
                MountDisPlayType type = host.GetMountDisPlayType((int)mountID);
                DlgMountSecondPage second = UEGlobal.GetUIMan().GetDialog<DlgMountSecondPage>();
                // Only display types from MountDisPlay_Normal up to but not including
                // MountDisPlay_Max pick a panel; for other values the panel is left as it is, and
                // the mount is still selected below.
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

    /// <summary>
    /// Always true, so the periodic check in the base Tick never drops this prompt; it ends only
    /// when the manager finishes it.
    /// </summary>
    public override bool CanShow()
    {
        if (UEDataUtil.GetSpecialIDConfig() != null && UEGlobal.GetHostPlayer() != null)
        {
        }
        return true;
    }
}
