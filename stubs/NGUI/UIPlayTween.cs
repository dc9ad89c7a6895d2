// Stand-in for NGUI's UIPlayTween (this project's copy: Play with 2 and 3 arguments, StopAll, ResetTween).
using System.Collections.Generic;
using AnimationOrTween;
using UnityEngine;

public class UIPlayTween : MonoBehaviour
{
    public GameObject tweenTarget;
    public int tweenGroup = 0;
    /// <summary>
    /// trigger has no effect in this stub, which has no press, hover or click handlers, while
    /// NGUI's UIPlayTween plays on the chosen event.
    /// </summary>
    public Trigger trigger = Trigger.OnClick;
    public Direction playDirection = Direction.Forward;
    public bool resetOnPlay = false;
    public bool resetIfDisabled = false;
    /// <summary>
    /// ifDisabledOnPlay is never read here, so an inactive target is not activated before playing,
    /// unlike NGUI with EnableThenPlay.
    /// </summary>
    public EnableCondition ifDisabledOnPlay = EnableCondition.DoNothing;
    public DisableCondition disableWhenFinished = DisableCondition.DoNotDisable;
    public bool includeChildren = false;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    private int mActive = 0;
    private bool mForward = true;

    private List<UITweener> GetTweens(bool includeInactive)
    {
        GameObject go = tweenTarget != null ? tweenTarget : gameObject;
        List<UITweener> list = new List<UITweener>();
        UITweener[] tweens = includeChildren ? go.GetComponentsInChildren<UITweener>(includeInactive) : go.GetComponents<UITweener>();
        for (int i = 0; i < tweens.Length; i++)
        {
            if (tweens[i] != null && tweens[i].tweenGroup == tweenGroup)
            {
                list.Add(tweens[i]);
            }
        }
        return list;
    }

    // includeInactive also plays the tweens of inactive children; onlyEnabled plays only the tweens already enabled.
    // Returns whether any tween of the group was played.
    public bool Play(bool forward, bool includeInactive = false, bool onlyEnabled = false)
    {
        mForward = forward;
        // Toggle plays forward in this stub, where NGUI toggles each tween's direction instead.
        bool dir = playDirection == Direction.Reverse ? !forward : forward;
        List<UITweener> tweens = GetTweens(includeInactive);
        mActive = 0;

        for (int i = 0; i < tweens.Count; i++)
        {
            UITweener tw = tweens[i];
            if (onlyEnabled && !tw.enabled)
            {
                continue;
            }

            if (!tw.enabled && resetIfDisabled)
            {
                tw.ForceResetToBeginning(true, false);
            }

            ++mActive;
            tw.Play(dir);
            if (resetOnPlay)
            {
                tw.ResetToBeginning();
            }
            tw.onFinished.Remove(mFinish);
            tw.onFinished.Add(Finish);
        }

        return mActive > 0;
    }

    public void StopAll(bool includeInactive = false)
    {
        List<UITweener> tweens = GetTweens(includeInactive);
        for (int i = 0; i < tweens.Count; i++)
        {
            tweens[i].onFinished.Remove(mFinish);
            tweens[i].enabled = false;
        }
        mActive = 0;
    }

    // isForceReset resets the disabled tweens too.
    public void ResetTween(bool isBegin, bool isForceReset = false, bool includeInactive = false)
    {
        List<UITweener> tweens = GetTweens(includeInactive);
        for (int i = 0; i < tweens.Count; i++)
        {
            UITweener tw = tweens[i];
            if (!isForceReset && !tw.enabled)
            {
                continue;
            }

            if (isBegin)
            {
                tw.ForceResetToBeginning(true, false);
            }
            else
            {
                tw.ForceResetToEnd();
            }
        }
    }

    private EventDelegate mFinish;

    private EventDelegate Finish
    {
        get
        {
            if (mFinish == null)
            {
                mFinish = new EventDelegate(OnTweenFinished);
            }
            return mFinish;
        }
    }

    private void OnTweenFinished()
    {
        if (mActive <= 0)
        {
            return;
        }

        if (--mActive == 0)
        {
            EventDelegate.Execute(onFinished);

            if ((disableWhenFinished == DisableCondition.DisableAfterForward && mForward) ||
                (disableWhenFinished == DisableCondition.DisableAfterReverse && !mForward))
            {
                GameObject go = tweenTarget != null ? tweenTarget : gameObject;
                go.SetActive(false);
            }
        }
    }
}
