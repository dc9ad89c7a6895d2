public class DlgChatFoe : DlgPanel
{
    public void UpdateView()
    {
    }
}
