public class DlgGameSettingMain : DlgPanel
{
}
