/// <summary>
/// The red point of the league skills. It marks the league buttons and the skill tab, as the
/// league welfare point does; on what condition no code here says (no table holds the skills'
/// costs), so it never shows.
/// </summary>
public class UERedPointSkillLeague : UERedPointBase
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

        DlgLeagueMain dlgLeagueMain = UEGlobal.GetUIMan().GetDialog<DlgLeagueMain>();
        if (dlgLeagueMain != null)
        {
            AddBtn(dlgLeagueMain.GetLeagueTab());
        }

        DlgLeagueInfoMain dlgLeagueInfoMain = UEGlobal.GetUIMan().GetDialog<DlgLeagueInfoMain>();
        if (dlgLeagueInfoMain != null)
        {
            AddBtn(dlgLeagueInfoMain.GetSkillTab());
        }
    }
}
