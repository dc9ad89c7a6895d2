public class DlgChatSkin : DlgPanel
{
    public DlgScrollView chatSkinView;

    public void UpdateView()
    {
    }
}
