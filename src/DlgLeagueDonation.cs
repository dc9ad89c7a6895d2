public class DlgLeagueDonation : DlgPanel
{
    public void RefreshTimes()
    {
    }
}
