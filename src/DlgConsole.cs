public class DlgConsole : DlgPanel
{
}
