public class DlgChaosBattleAward : DlgPanel
{
    public void setMainRemainLabel()
    {
    }
}
