using UnityEngine;

/// <summary>
/// The count down before a battle starts, in whole seconds; it closes at zero.
/// </summary>
public class DlgBattleStart : DlgPanel
{
    public UILabel _countDownLabel;

    private float mLeftTime = 0f;

    public void SetCutDownTime(int count_down)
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
