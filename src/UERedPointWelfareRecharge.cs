/// <summary>
/// The red point of the recharge welfare. It marks the welfare buttons, as the recharge welfare
/// point shown from outside does; on what condition no code here says, so it never shows.
/// </summary>
public class UERedPointWelfareRecharge : UERedPointBase
{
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
            AddBtn(dlgMainMenu._welfareButton);
        }
    }
}
