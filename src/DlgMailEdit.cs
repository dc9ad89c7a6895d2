public class DlgMailEdit : DlgPanel
{
}
