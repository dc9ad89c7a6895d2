public class DlgLeagueActivity : DlgChild
{
    public void RefreshActivity()
    {
    }
}
