/// <summary>
/// The settings window: a tab for the game settings, one for the detail of the chosen level and
/// one for the notifications, each opening its own dialog and closing the others', as the exchange
/// window does.
/// </summary>
public class DlgGameSettingMain : DlgTabMain
{
    public enum SettingTab
    {
        GAME,
        DETAIL,
        PUSH,
    }

    protected override int TabCount { get { return 3; } }

    protected override string TabNameKey { get { return "SETTING_TAB"; } }

    protected override DlgPanel OpenTab(int index)
    {
        switch ((SettingTab)index)
        {
            case SettingTab.GAME:
                return UEGlobal.GetUIMan().OpenDialog<DlgGameSetting>(false);
            case SettingTab.DETAIL:
                return UEGlobal.GetUIMan().OpenDialog<DlgGameSettingDetail>(false);
            case SettingTab.PUSH:
                return UEGlobal.GetUIMan().OpenDialog<DlgPushSetting>(false);
        }
        return null;
    }
}
