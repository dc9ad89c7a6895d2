/// <summary>
/// The league information window: its tabs (information, skills, ...), placed in its view; the
/// skills tab shows the host's league skills.
/// </summary>
public class DlgLeagueInfoMain : DlgPanel
{
    public const int INFO_TAB = 0;
    public const int SKILL_TAB = 1;

    public DlgSimpleTabView _gridViewTab;

    public override void OnPostInit()
    {
        base.OnPostInit();

        _gridViewTab.InitNames("LEAGUE_INFO_TAB", OnTabSelect);
        _gridViewTab.UpdateView(0);
    }

    public override void OnClose()
    {
        base.OnClose();
        UEGlobal.GetUIMan().CloseDialog<DlgLeagueSkill>();
    }

    private void OnTabSelect(DlgGridCell cell, int index)
    {
        if (index == SKILL_TAB)
        {
            UEGlobal.GetUIMan().OpenDialog<DlgLeagueSkill>(false);
        }
        else
        {
            UEGlobal.GetUIMan().CloseDialog<DlgLeagueSkill>();
        }
    }

    public DlgGridCell GetSkillTab()
    {
        return _gridViewTab != null ? _gridViewTab.GetCell(SKILL_TAB) : null;
    }
}
