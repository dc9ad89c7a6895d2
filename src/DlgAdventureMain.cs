public class DlgAdventureMain : DlgPanel
{
    public void RefreshAchievementPoint()
    {
    }
}
