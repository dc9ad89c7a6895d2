public class DlgQuitGame : DlgPanel
{
}
