public class DlgMessageCenterList : DlgPanel
{
    public void UpdataInfo()
    {
    }
}
