/// <summary>
/// A blood arena round won: shown for nextWait seconds, counted down, then the buff choice opens
/// with the rest of the time.
/// </summary>
public class DlgVision3V3Win : DlgCountDownPanel
{
    private UEGSS2CBloodArenaBuffChoose mBuffChoose;

    public void SetInfo(UEGSS2CBloodArenaBuffChoose gsCmdMsg, uint nextWait)
    {
        mBuffChoose = gsCmdMsg;
        StartCountDown((int)nextWait);
    }

    protected override void OnCountDownEnd()
    {
        base.OnCountDownEnd();
        DlgVision3V3Buff buffDlg = UIManager.Instance.OpenDialog<DlgVision3V3Buff>();
        if (buffDlg != null)
        {
            buffDlg.UpdateBuff(mBuffChoose);
        }
    }
}
