using UnityEngine;

/// <summary>
/// A target's HP bar cut into BarCount bars: CurHpIndex is the bar that the HP is in, counted from
/// the first (1), or 0 when the HP is empty.
/// </summary>
public class DlgMulHpBar : DlgObject
{
    public UIProgressBar _progress;
    public int BarCount = 1;

    private int mCurHpIndex = 0;

    public int CurHpIndex
    {
        get { return mCurHpIndex; }
    }

    public void SetHp(int curHp, int maxHp)
    {
        int bars = Mathf.Max(1, BarCount);
        float ratio = maxHp > 0 ? Mathf.Clamp01((float)curHp / maxHp) : 0f;
        mCurHpIndex = Mathf.CeilToInt(ratio * bars);

        if (_progress != null)
        {
            float inBar = ratio * bars - (mCurHpIndex - 1);
            _progress.value = mCurHpIndex > 0 ? inBar : 0f;
        }
    }
}
