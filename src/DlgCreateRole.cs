public class DlgCreateRole : DlgPanel
{
}
