/// <summary>
/// A cultivation of the titles can take its next step. It marks the main menu's title button.
/// </summary>
public class UERedPointCommonCultivateTitle : UERedPointBase
{
    public override bool CanShow()
    {
        return UECommonCultivateUtil.HaveCultivateCanShowRed(UECommonCultivateDef.CultivateStorageType.TITLE);
    }

    protected override void SetRedPointBtns()
    {
        DlgMain dlgMain = UEGlobal.GetUIMan().GetDialog<DlgMain>();
        if (dlgMain != null)
        {
            AddBtn(dlgMain._openMainButtons);
        }

        DlgMainMenu dlgMainMenu = UEGlobal.GetUIMan().GetDialog<DlgMainMenu>();
        if (dlgMainMenu != null)
        {
            AddBtn(dlgMainMenu.ButtonTitle);
        }
    }
}
