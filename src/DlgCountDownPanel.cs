/*
 * Subclasses call StartCountDown with whole seconds. Tick subtracts the frame time and shows it
 * rounded up, and at zero it calls OnCountDownEnd, which closes unless a subclass overrides it.
 */
using UnityEngine;

/// <summary>
/// A dialog that counts down in whole seconds and, at zero, closes.
/// </summary>
public abstract class DlgCountDownPanel : DlgPanel
{
    public UILabel _countDownLabel;

    private float mLeftTime = 0f;

    protected void StartCountDown(int count_down)
    {
        // A negative count becomes 0, which Tick treats as stopped.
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
                OnCountDownEnd();
            }
        }
    }

    protected virtual void OnCountDownEnd()
    {
        Close();
    }

    private void ShowTime()
    {
        if (_countDownLabel != null)
        {
            // Rounded up: 2.3 seconds left shows 3, so 0 appears only at the end.
            _countDownLabel.text = Mathf.CeilToInt(Mathf.Max(0f, mLeftTime)).ToString();
        }
    }
}
