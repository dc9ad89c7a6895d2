/// <summary>
/// The settings window: a tab for the game settings, one for the detail of the chosen level and
/// one for the notifications, each opening its own dialog and closing the others', as the exchange
/// window does.
/// </summary>
public class DlgGameSettingMain : DlgPanel
{
    public enum SettingTab
    {
        GAME,
        DETAIL,
        PUSH,
    }

    public const int TAB_COUNT = 3;

    public DlgTabView _gridViewTab;

    private DlgPanel[] mChildDlgs;

    public override void OnPostInit()
    {
        base.OnPostInit();

        string[] names = new string[TAB_COUNT];
        for (int i = 0; i < names.Length; i++)
        {
            names[i] = UEGlobal.GetString("SETTING_TAB" + (i + 1));
        }
        mChildDlgs = new DlgPanel[TAB_COUNT];
        _gridViewTab.Init(names, OnSelectTab);
        _gridViewTab.UpdateView(0);
    }

    private void OnSelectTab(DlgGridCell item, int index)
    {
        for (int i = 0; i < TAB_COUNT; i++)
        {
            if (i != index && mChildDlgs[i] != null)
            {
                mChildDlgs[i].Close();
                mChildDlgs[i] = null;
            }
        }

        if (index == (int)SettingTab.GAME)
        {
            mChildDlgs[index] = UEGlobal.GetUIMan().OpenDialog<DlgGameSetting>(false);
        }
        else if (index == (int)SettingTab.DETAIL)
        {
            mChildDlgs[index] = UEGlobal.GetUIMan().OpenDialog<DlgGameSettingDetail>(false);
        }
        else if (index == (int)SettingTab.PUSH)
        {
            mChildDlgs[index] = UEGlobal.GetUIMan().OpenDialog<DlgPushSetting>(false);
        }
    }

    public override void Close()
    {
        base.Close();

        for (int i = 0; mChildDlgs != null && i < mChildDlgs.Length; i++)
        {
            if (mChildDlgs[i] != null)
            {
                mChildDlgs[i].Close();
            }
        }
    }
}
