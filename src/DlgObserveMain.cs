public class DlgObserveMain : DlgPanel
{
}
