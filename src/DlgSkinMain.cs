/// <summary>
/// The skin window: a tab for the skins and one for the weapon's flash, each opening its dialog,
/// placed in its view.
/// </summary>
public class DlgSkinMain : DlgPanel
{
    public const int SKIN_TAB = 0;
    public const int FLASH_TAB = 1;

    public DlgSimpleTabView _gridViewTab;

    public override void OnPostInit()
    {
        base.OnPostInit();

        if (_gridViewTab != null)
        {
            _gridViewTab.InitNames("SKIN_TAB", OnTabSelect);
            _gridViewTab.UpdateView(SKIN_TAB);
        }
    }

    public void FocusFlashTab()
    {
        if (_gridViewTab != null && _gridViewTab.GetCell(FLASH_TAB) != null)
        {
            _gridViewTab.SelectCell(FLASH_TAB, true);
        }
        else
        {
            OnTabSelect(null, FLASH_TAB);
        }
    }

    // Only the chosen tab's dialog stays open.
    private void OnTabSelect(DlgGridCell cell, int index)
    {
        if (index == FLASH_TAB)
        {
            UEGlobal.GetUIMan().CloseDialog<DlgSkin>();
            UEGlobal.GetUIMan().OpenDialog<DlgFlash>(false);
        }
        else
        {
            UEGlobal.GetUIMan().CloseDialog<DlgFlash>();
            UEGlobal.GetUIMan().OpenDialog<DlgSkin>(false);
        }
    }

    public override void Close()
    {
        base.Close();
        UEGlobal.GetUIMan().CloseDialog<DlgSkin>();
        UEGlobal.GetUIMan().CloseDialog<DlgFlash>();
    }
}
