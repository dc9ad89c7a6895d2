public class DlgActivityMain : DlgPanel
{
}
