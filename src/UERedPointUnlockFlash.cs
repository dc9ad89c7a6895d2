/// <summary>
/// The red point of the flash unlock. It marks the main menu button and the skin window's flash
/// tab; on what condition no code here says, so it never shows.
/// </summary>
public class UERedPointUnlockFlash : UERedPointBase
{
    protected override void SetRedPointBtns()
    {
        DlgMain dlgMain = UEGlobal.GetUIMan().GetDialog<DlgMain>();
        if (dlgMain != null)
        {
            AddBtn(dlgMain._openMainButtons);
        }

        DlgSkinMain dlgSkin = UEGlobal.GetUIMan().GetDialog<DlgSkinMain>();
        if (dlgSkin != null && dlgSkin._gridViewTab != null)
        {
            AddBtn(dlgSkin._gridViewTab.GetCell(DlgSkinMain.FLASH_TAB));
        }
    }
}
