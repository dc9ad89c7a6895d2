public class DlgHostRename : DlgPanel
{
}
