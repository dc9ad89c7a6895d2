/// <summary>
/// The red point of the league activities. It marks the league buttons; on what condition no code
/// here says, so it never shows.
/// </summary>
public class UERedPointLeagueActivity : UERedPointBase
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
            AddBtn(dlgMainMenu.ButtonLeague);
        }
    }
}
