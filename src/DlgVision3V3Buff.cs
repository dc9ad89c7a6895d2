using UnityEngine;

/// <summary>
/// Choosing a buff between blood arena rounds: the time left to choose, counted down; a bought
/// buff plays the bought effect.
/// </summary>
public class DlgVision3V3Buff : DlgPanel
{
    public UILabel _countDownLabel;
    public GameObject _boughtEffect;

    private float mLeftTime = 0f;

    public void BuffBuyRe(UEGSS2CBloodBuffBuy gsCmdMsg)
    {
        if (_boughtEffect != null)
        {
            _boughtEffect.SetActive(false);
            _boughtEffect.SetActive(true);
        }
    }

    public void UpdateBuff(UEGSS2CBloodArenaBuffChoose gsCmdMsg)
    {
        mLeftTime = gsCmdMsg == null ? 0f : gsCmdMsg.time_out;
        ShowTime();
    }

    protected override void Tick()
    {
        base.Tick();

        if (mLeftTime > 0f)
        {
            mLeftTime -= Time.deltaTime;
            ShowTime();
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
