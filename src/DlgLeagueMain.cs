/// <summary>
/// The league window: its tabs (the league, its members, ...), placed in its view; the league tab
/// shows the league.
/// </summary>
public class DlgLeagueMain : DlgPanel
{
    public const int LEAGUE_TAB = 0;

    public DlgSimpleTabView _gridViewTab;

    public override void OnPostInit()
    {
        base.OnPostInit();

        _gridViewTab.Init(null, OnTabSelect);
        _gridViewTab.UpdateView(0);
    }

    public override void OnClose()
    {
        base.OnClose();
        UEGlobal.GetUIMan().CloseDialog<DlgLeague>();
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
    }

    public DlgGridCell GetLeagueTab()
    {
        return _gridViewTab != null ? _gridViewTab.GetCell(LEAGUE_TAB) : null;
    }
}
