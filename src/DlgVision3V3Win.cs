using UnityEngine;

/// <summary>
/// A blood arena round won: shown for nextWait seconds, counted down, then the buff choice opens
/// with the rest of the time.
/// </summary>
public class DlgVision3V3Win : DlgPanel
{
    public UILabel _countDownLabel;

    private float mLeftTime = 0f;
    private UEGSS2CBloodArenaBuffChoose mBuffChoose;

    public void SetInfo(UEGSS2CBloodArenaBuffChoose gsCmdMsg, uint nextWait)
    {
        mBuffChoose = gsCmdMsg;
        mLeftTime = nextWait;
        ShowTime();
    }

    protected override void Tick()
    {
        base.Tick();

        if (mLeftTime > 0f)
        {
            mLeftTime -= Time.deltaTime;
            ShowTime();
            if (mLeftTime <= 0f)
            {
                Close();
                DlgVision3V3Buff buffDlg = UIManager.Instance.OpenDialog<DlgVision3V3Buff>();
                if (buffDlg != null)
                {
                    buffDlg.UpdateBuff(mBuffChoose);
                }
            }
        }
    }

    private void ShowTime()
    {
        if (_countDownLabel != null)
        {
            _countDownLabel.text = Mathf.CeilToInt(Mathf.Max(0f, mLeftTime)).ToString();
        }
    }
}
