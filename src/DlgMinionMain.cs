/// <summary>
/// The servant window: its tabs (servants, mounts, ...), placed in its view.
/// </summary>
public class DlgMinionMain : DlgPanel
{
    public const int SERVANT_TAB = 0;
    public const int MOUNT_TAB = 1;
    public const int SHAPE_TAB = 2;

    public DlgSimpleTabView _gridViewTab;

    public override void OnPostInit()
    {
        base.OnPostInit();

        _gridViewTab.InitNames("MINION_TAB", OnTabSelect);
        _gridViewTab.UpdateView(0);
    }

    // The servant tab opens the servants' collection, the mount tab the mounts, the shape tab the
    // servants' shapes and awakenings; only the chosen tab's page stays open.
    private void OnTabSelect(DlgGridCell cell, int index)
    {
        if (index == SERVANT_TAB)
        {
            UEGlobal.GetUIMan().CloseDialog<DlgMount>();
            UEGlobal.GetUIMan().CloseDialog<DlgServantShape>();
            UEGlobal.GetUIMan().OpenDialog<DlgServantCollection>(false);
        }
        else if (index == MOUNT_TAB)
        {
            UEGlobal.GetUIMan().CloseDialog<DlgServantCollection>();
            UEGlobal.GetUIMan().CloseDialog<DlgServantShape>();
            UEGlobal.GetUIMan().OpenDialog<DlgMount>(false);
        }
        else if (index == SHAPE_TAB)
        {
            UEGlobal.GetUIMan().CloseDialog<DlgServantCollection>();
            UEGlobal.GetUIMan().CloseDialog<DlgMount>();
            UEGlobal.GetUIMan().OpenDialog<DlgServantShape>(false);
        }
    }

    public override void OnClose()
    {
        base.OnClose();
        UEGlobal.GetUIMan().CloseDialog<DlgServantCollection>();
        UEGlobal.GetUIMan().CloseDialog<DlgMount>();
        UEGlobal.GetUIMan().CloseDialog<DlgServantShape>();
    }

    public DlgGridCell GetServantTab()
    {
        return _gridViewTab != null ? _gridViewTab.GetCell(SERVANT_TAB) : null;
    }
}
