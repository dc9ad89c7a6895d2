public class DlgDuelPrepare : DlgPanel
{
}
