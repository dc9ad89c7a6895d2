public class DlgVIPGift : DlgPanel
{
    public void UpDateUI()
    {
    }
}
