public class DlgCampInfo : DlgPanel
{
}
