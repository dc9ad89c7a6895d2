public class DlgGameSettingDetail : DlgPanel
{
}
