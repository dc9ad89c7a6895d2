public class DlgVision3V3Win : DlgPanel
{
    public void SetInfo(UEGSS2CBloodArenaBuffChoose gsCmdMsg, uint nextWait)
    {
    }
}
