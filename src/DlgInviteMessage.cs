public class DlgInviteMessage : DlgPanel
{
    public void AddMessage(UEMessageCenterMan.UEMessageProperty m)
    {
    }
}
