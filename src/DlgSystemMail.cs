public class DlgSystemMail : DlgPanel
{
}
