public class DlgChatBlack : DlgPanel
{
}
