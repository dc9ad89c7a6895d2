/// <summary>
/// The mount page of the servant window: a tab a mount display type, placed in its view; choosing
/// a type's panel shows the mounts.
/// </summary>
public class DlgMountSecondPage : DlgPanel
{
    public DlgSimpleTabView _typeTab;

    public override void OnPostInit()
    {
        base.OnPostInit();

        if (_typeTab != null)
        {
            _typeTab.InitNames("MOUNT_TAB", null);
            _typeTab.UpdateView((int)MountDisPlayType.MountDisPlay_Normal);
        }
    }

    public void SelectPanel(int type, int subIndex)
    {
        if (_typeTab != null)
        {
            _typeTab.SelectCell(type, false);
        }
        UEGlobal.GetUIMan().OpenDialog<DlgMount>(false);
    }
}
