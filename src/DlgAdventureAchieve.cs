public class DlgAdventureAchieve : DlgPanel
{
    public void AchievementDataUpdateCallBack(uint id)
    {
    }
}
