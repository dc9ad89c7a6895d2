/// <summary>
/// Prompt to activate a flash effect, keyed by the maximum effect level passed to SetData as a
/// boxed int, which is also its ID. It hides when the host player is below
/// quick_action_lvl_active_flash or already has an active effect level at or above maxEffectLv.
/// Accepting opens the skin dialog on its flash tab and focuses that level.
/// </summary>
public class UEQuickActiveFlash : UEQuickActionBase
{
    public int maxEffectLv;
    public UEQuickActiveFlash(UEQuickActionMan quickActionMan) : base(UEQuickActionMan.ActionType.ACTIVE_FLASH, quickActionMan)
    {
    }

    public override void SetData(object data)
    {
        maxEffectLv = (int)data;
    }

    public override void DoAction()
    {

        DlgSkinMain dlg = UEGlobal.GetUIMan().OpenDialog<DlgSkinMain>(false);
        if (dlg != null)
        {
            dlg.FocusFlashTab();
        }

        DlgFlash dlgFlash = UEGlobal.GetUIMan().GetDialog<DlgFlash>();
        if (dlgFlash != null)
        {
            dlgFlash.FocusOnFlash(maxEffectLv);
        }
    }

    public override uint GetID()
    {
        return (uint)maxEffectLv;
    }

    public override bool CanShow()
    {
        if (UEDataUtil.GetSpecialIDConfig() != null && UEGlobal.GetHostPlayer() != null &&
            UEGlobal.GetHostPlayer().Level < UEDataUtil.GetSpecialIDConfig().quick_action_lvl_active_flash)
        {
            return false;
        }
       
        if (UEGlobal.GetHostPlayer().MaxActiveEffectLvl >= maxEffectLv)
        {
            return false;
        }
        return true;
    }
}
