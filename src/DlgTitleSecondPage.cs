/// <summary>
/// The second page of the title window: its tabs (medal upgrade, military title level), placed in
/// its view.
/// </summary>
public class DlgTitleSecondPage : DlgPanel
{
    public enum ChildPanelEnum
    {
        MEDAL_UPGRADE,
        MILITARY_TITLE_LEVEL,
    }

    public DlgSimpleTabView _gridViewTab;

    public override void OnPostInit()
    {
        base.OnPostInit();

        _gridViewTab.InitNames("TITLE_PAGE_TAB", null);
        _gridViewTab.UpdateView(0);
    }

    public DlgGridCell GetTabCell(ChildPanelEnum child)
    {
        return _gridViewTab != null ? _gridViewTab.GetCell((int)child) : null;
    }
}
