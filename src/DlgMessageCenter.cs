public class DlgMessageCenter : DlgPanel
{
    public void AddMessage(UEMessageCenterMan.UEMessageProperty property)
    {
    }

    public void UpdataMessage()
    {
    }
}
