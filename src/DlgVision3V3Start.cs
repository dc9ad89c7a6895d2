public class DlgVision3V3Start : DlgPanel
{
    public void UpdataInfo(UEGSS2CBloodArenaStart gsCmdMsg, int count_down)
    {
    }
}
