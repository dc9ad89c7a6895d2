public class DlgRanksMain : DlgPanel
{
}
