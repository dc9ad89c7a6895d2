public class DlgArenaMain : DlgPanel
{
}
