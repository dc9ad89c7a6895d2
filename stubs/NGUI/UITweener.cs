// Stand-in for NGUI's UITweener (this project's copy, with ForceResetTo*): a tween jumps to its end on its next frame.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Method
    {
        Linear,
        EaseIn,
        EaseOut,
        EaseInOut,
        BounceIn,
        BounceOut,
    }

    public enum Style
    {
        Once,
        Loop,
        PingPong,
    }

    public Method method = Method.Linear;
    public Style style = Style.Once;
    public int tweenGroup = 0;
    public float delay = 0f;
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    // Legacy receiver of the finish message; this copy fires only onFinished.
    public GameObject eventReceiver;

    private bool mForward = true;
    private float mFactor = 0f;

    public float tweenFactor
    {
        get { return mFactor; }
    }

    public void Play(bool forward)
    {
        mForward = forward;
        enabled = true;
    }

    public void PlayForward()
    {
        Play(true);
    }

    public void PlayReverse()
    {
        Play(false);
    }

    public void ResetToBeginning()
    {
        Sample(mForward ? 0f : 1f);
    }

    // Resets whether or not the tween is enabled; sampleNow writes the start value at once, stop disables it.
    public void ForceResetToBeginning(bool sampleNow, bool stop)
    {
        mForward = true;
        if (sampleNow)
        {
            Sample(0f);
        }
        else
        {
            mFactor = 0f;
        }

        if (stop)
        {
            enabled = false;
        }
    }

    public void ForceResetToEnd()
    {
        mForward = true;
        Sample(1f);
    }

    public void SetOnFinished(EventDelegate.Callback del)
    {
        onFinished.Clear();
        onFinished.Add(new EventDelegate(del));
    }

    public void SetOnFinished(EventDelegate del)
    {
        onFinished.Clear();
        onFinished.Add(del);
    }

    public void Sample(float factor)
    {
        mFactor = Mathf.Clamp01(factor);
        OnUpdate(mFactor);
    }

    protected virtual void Update()
    {
        Sample(mForward ? 1f : 0f);

        if (style == Style.Once)
        {
            enabled = false;
            EventDelegate.Execute(onFinished);
        }
    }

    protected abstract void OnUpdate(float factor);
}
