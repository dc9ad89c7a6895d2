/// <summary>
/// The league window: its tabs (the league, its members, ...), placed in its view.
/// </summary>
public class DlgLeagueMain : DlgPanel
{
    public const int LEAGUE_TAB = 0;

    public DlgSimpleTabView _gridViewTab;

    public override void OnPostInit()
    {
        base.OnPostInit();

        _gridViewTab.Init(null, null);
        _gridViewTab.UpdateView(0);
    }

    public DlgGridCell GetLeagueTab()
    {
        return _gridViewTab != null ? _gridViewTab.GetCell(LEAGUE_TAB) : null;
    }
}
