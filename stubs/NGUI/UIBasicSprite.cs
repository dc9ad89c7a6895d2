// Stand-in for NGUI's UIBasicSprite (this project's copy, with SetHighlight): fill amount and highlight.
using UnityEngine;

public abstract class UIBasicSprite : UIWidget
{
    protected float mFillAmount = 1f;

    protected bool mIsHighlight = false;

    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = Mathf.Clamp01(value); }
    }

    public bool isHighlight
    {
        get { return mIsHighlight; }
    }

    public void SetHighlight(bool highlight)
    {
        mIsHighlight = highlight;
    }
}
