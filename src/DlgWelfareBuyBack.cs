public class DlgWelfareBuyBack : DlgPanel
{
}
