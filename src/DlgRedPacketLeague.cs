public class DlgRedPacketLeague : DlgPanel
{
    public void ShowDetail()
    {
    }

    public void UpdateView()
    {
    }
}
