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

        _gridViewTab.Init(OnCreateTab, null);
        _gridViewTab.UpdateView(0);
    }

    public DlgGridCell GetTabCell(ChildPanelEnum child)
    {
        return _gridViewTab != null ? _gridViewTab.GetCell((int)child) : null;
    }

    private void OnCreateTab(DlgGridCell cell, int index)
    {
        DlgTabCell tab = cell as DlgTabCell;
        if (tab != null)
        {
            tab.Init(UEGlobal.GetString("TITLE_TAB" + (index + 1)));
        }
    }
}
