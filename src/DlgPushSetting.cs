public class DlgPushSetting : DlgPanel
{
}
