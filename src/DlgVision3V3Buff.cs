public class DlgVision3V3Buff : DlgPanel
{
    public void BuffBuyRe(UEGSS2CBloodBuffBuy gsCmdMsg)
    {
    }

    public void UpdateBuff(UEGSS2CBloodArenaBuffChoose gsCmdMsg)
    {
    }
}
