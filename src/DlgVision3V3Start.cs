using UnityEngine;

/// <summary>
/// The start of a blood arena round: the count down in whole seconds, then it closes.
/// </summary>
public class DlgVision3V3Start : DlgPanel
{
    public UILabel _countDownLabel;

    private float mLeftTime = 0f;

    public void UpdataInfo(UEGSS2CBloodArenaStart gsCmdMsg, int count_down)
    {
        mLeftTime = Mathf.Max(0, count_down);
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
