/// <summary>
/// The title window: its tabs (military title, ...), placed in its view.
/// </summary>
public class DlgTitleMain : DlgPanel
{
    public enum ChildPanelEnum
    {
        MILITARY_TITLE,
    }

    public DlgSimpleTabView _gridViewTab;

    public override void OnPostInit()
    {
        base.OnPostInit();

        _gridViewTab.InitNames("TITLE_TAB", null);
        _gridViewTab.UpdateView(0);
    }

    public DlgGridCell GetTabCell(ChildPanelEnum child)
    {
        return _gridViewTab != null ? _gridViewTab.GetCell((int)child) : null;
    }
}
