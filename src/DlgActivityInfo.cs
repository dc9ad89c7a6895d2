public class DlgActivityInfo : DlgPanel
{
    public void CheckTeamRegiser()
    {
    }

    public void RefreshActivity()
    {
    }
}
