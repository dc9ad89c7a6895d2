/// <summary>
/// The window of one servant: a tab for its properties, its shapes, its equipment and the
/// collection, placed in its view.
/// </summary>
public class DlgServantPropertyMain : DlgPanel
{
    public const int FIRST_TAB = 0;
    public const int SHAPE_TAB = 1;
    public const int EQUIP_TAB = 2;
    public const int COLLECT_TAB = 3;

    public DlgSimpleTabView _gridViewTab;

    public override void OnPostInit()
    {
        base.OnPostInit();

        _gridViewTab.InitNames("SERVANT_TAB", null);
        _gridViewTab.UpdateView(FIRST_TAB);
    }

    public DlgGridCell GetFirstTab()
    {
        return GetTab(FIRST_TAB);
    }

    public DlgGridCell GetShapeTab()
    {
        return GetTab(SHAPE_TAB);
    }

    public DlgGridCell GetEquipTab()
    {
        return GetTab(EQUIP_TAB);
    }

    public DlgGridCell GetCollectTab()
    {
        return GetTab(COLLECT_TAB);
    }

    public void ShowShape()
    {
        _gridViewTab.SelectCell(SHAPE_TAB, true);
    }

    public void ShowCollect()
    {
        _gridViewTab.SelectCell(COLLECT_TAB, true);
    }

    private DlgGridCell GetTab(int index)
    {
        return _gridViewTab != null ? _gridViewTab.GetCell(index) : null;
    }
}
