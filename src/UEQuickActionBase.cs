/*
 * Base for one queued quick-action prompt. UEQuickActionMan creates a subclass per ActionType,
 * gives it data through SetData and shows it while it is on top of the stack. Tick, driven by the
 * manager, finishes the prompt with its action when the optional counter fills. It finishes the
 * prompt without its action once CanShow turns false. Both paths go through the manager's
 * FinishCurAction.
 */
using UnityEngine;

public class UEQuickActionBase
{
    public UEQuickActionMan.ActionType type;
    private UECounter mCurCounter;
    private UEQuickActionMan mQuickActionMan;
    private uint mLastTickTime;

    public const uint TICK_INTERVAL = 250;

    public UEQuickActionBase(UEQuickActionMan.ActionType type, UEQuickActionMan quickActionMan)
    {
        this.type = type;
        mQuickActionMan = quickActionMan;
        mCurCounter = new UECounter();
        // GetCounterTime is virtual, so a subclass override is used here before the subclass
        // constructor body has run.
        mCurCounter.period = GetCounterTime();
        mCurCounter.Reset(false);
    }

    public virtual void SetData(object data)
    { }

    public virtual bool CanShow()
    {
        return true;
    }

    public virtual void DoAction()
    {
    }

    public virtual void SetContent(GameObject obj)
    {
    }

    /// <summary>
    /// Two actions are equal when type and GetID match; the manager's Stack.Contains relies on this
    /// to reject duplicates, and hashing on type alone stays consistent with it.
    /// </summary>
    public override bool Equals(object obj)
    {
        UEQuickActionBase other = obj as UEQuickActionBase;
        if (other == null)
        {
            return false;
        }
        if (this.type != other.type)
        {
            return false;
        }
        if (this.GetID() != other.GetID())
        {
            return false;
        }
        return true;
    }

    public override int GetHashCode()
    {
        return (int)type;
    }

    public virtual uint GetID()
    {
        return 0;
    }
    
    public virtual bool UseCounter()
    {
        return false;
    }

    public virtual uint GetCounterTime()
    {
        return 10 * 1000;
    }

    public void Tick(uint deltime)
    {
        // Default period is 10 * 1000 = 10000, in the units of deltime.
        if (UseCounter() && mCurCounter != null)
        {
            mCurCounter.IncCounter(deltime);
            if (mCurCounter.IsFull())
            {
                // 展示时间到
                FinishAction(true);
                mCurCounter.Reset(false);
            }
        }

        // The CanShow check runs at most once per TICK_INTERVAL milliseconds, whatever the counter
        // does.
        if (UETimeUtil.GetMilliSecond() - mLastTickTime <= TICK_INTERVAL)
        {
            return;
        }
        mLastTickTime = UETimeUtil.GetMilliSecond();
        if (!CanShow())
        {
            FinishAction(false);
        }
    }

    private void FinishAction(bool doAction)
    {
        if (mQuickActionMan != null)
        {
            mQuickActionMan.FinishCurAction(doAction);
        }
    }

    /// <summary>
    /// Only stops or resumes counting; the periodic CanShow check in Tick keeps running while
    /// paused.
    /// </summary>
    public void PauseCounter(bool isPause)
    {
        if (mCurCounter != null)
        {
            mCurCounter.pause = isPause;
        }
    }
}
