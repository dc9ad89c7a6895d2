/// <summary>
/// The league window: its tabs (the league, its members, ...), placed in its view; the league tab
/// shows the league, the members tab its members.
/// </summary>
public class DlgLeagueMain : DlgPanel
{
    public const int LEAGUE_TAB = 0;
    public const int MEMBER_TAB = 1;

    public DlgSimpleTabView _gridViewTab;

    public override void OnPostInit()
    {
        base.OnPostInit();

        _gridViewTab.InitNames("LEAGUE_TAB", OnTabSelect);
        _gridViewTab.UpdateView(0);
    }

    public override void OnClose()
    {
        base.OnClose();
        UEGlobal.GetUIMan().CloseDialog<DlgLeague>();
        UEGlobal.GetUIMan().CloseDialog<DlgLeagueMember>();
    }

    private void OnTabSelect(DlgGridCell cell, int index)
    {
        if (index == LEAGUE_TAB)
        {
            UEGlobal.GetUIMan().OpenDialog<DlgLeague>(false).SetData();
        }
        else
        {
            UEGlobal.GetUIMan().CloseDialog<DlgLeague>();
        }
        if (index == MEMBER_TAB)
        {
            UEGlobal.GetUIMan().OpenDialog<DlgLeagueMember>(false);
            UEGlobal.GetLeagueMan().RequestLeagueMemberList(0);
        }
        else
        {
            UEGlobal.GetUIMan().CloseDialog<DlgLeagueMember>();
        }
    }

    public DlgGridCell GetLeagueTab()
    {
        return _gridViewTab != null ? _gridViewTab.GetCell(LEAGUE_TAB) : null;
    }
}
