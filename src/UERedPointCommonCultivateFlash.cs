/// <summary>
/// A cultivation of the weapon's flashes can take its next step. It marks the main menu button and
/// the skin window's flash tab.
/// </summary>
public class UERedPointCommonCultivateFlash : UERedPointBase
{
    public override bool CanShow()
    {
        return UECommonCultivateUtil.HaveCultivateCanShowRed(UECommonCultivateDef.CultivateStorageType.FLASH);
    }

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
