public class DlgChatOutputMini : DlgChild
{
}
