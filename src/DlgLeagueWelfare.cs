public class DlgLeagueWelfare : DlgPanel
{
    public void Refresh()
    {
    }
}
