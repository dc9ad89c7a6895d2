public class DlgBattleRank : DlgPanel
{
    public void RefreshInfo(UEGSS2CBattleResult gsCmdMsg)
    {
    }
}
