public class DlgTeamWaiting : DlgPanel
{
    public void UpdateTeamInfo()
    {
    }
}
