// Stand-in for NGUI's TweenAlpha: tweens the alpha of the widget or panel on its object.
using UnityEngine;

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    private UIRect mRect;

    public float value
    {
        get
        {
            UIRect rect = GetRect();
            return rect != null ? rect.alpha : 1f;
        }
        set
        {
            UIRect rect = GetRect();
            if (rect != null)
            {
                rect.alpha = value;
            }
        }
    }

    private UIRect GetRect()
    {
        if (mRect == null)
        {
            mRect = GetComponent<UIRect>();
        }
        return mRect;
    }

    protected override void OnUpdate(float factor)
    {
        value = Mathf.Lerp(from, to, factor);
    }
}
