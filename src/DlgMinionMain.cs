/// <summary>
/// The servant window: its tabs (servants, mounts, ...), placed in its view.
/// </summary>
public class DlgMinionMain : DlgPanel
{
    public const int SERVANT_TAB = 0;
    public const int MOUNT_TAB = 1;

    public DlgSimpleTabView _gridViewTab;

    public override void OnPostInit()
    {
        base.OnPostInit();

        _gridViewTab.Init(null, null);
        _gridViewTab.UpdateView(0);
    }

    public DlgGridCell GetServantTab()
    {
        return _gridViewTab != null ? _gridViewTab.GetCell(SERVANT_TAB) : null;
    }
}
