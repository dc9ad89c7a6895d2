/// <summary>
/// The start of a blood arena round: the count down in whole seconds, then it closes.
/// </summary>
public class DlgVision3V3Start : DlgCountDownPanel
{
    public void UpdataInfo(UEGSS2CBloodArenaStart gsCmdMsg, int count_down)
    {
        StartCountDown(count_down);
    }
}
