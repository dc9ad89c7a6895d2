public class DlgChatFriend : DlgPanel
{
    public void UpdateView()
    {
    }
}
