public class DlgTaskMain : DlgPanel
{
}
