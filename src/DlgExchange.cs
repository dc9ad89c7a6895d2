public class DlgExchange : DlgPanel
{
    public void Refresh()
    {
    }
}
