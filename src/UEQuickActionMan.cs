/*
 * Keeps pending quick-action prompts on a stack and shows the newest one in the single
 * DlgQuickAction dialog. AddNewAction builds an action with CreateQuickAction and gives it its
 * data. It pushes the action only if it can show and is not already queued. Tick, PauseCounter and
 * StopCurAction act only on the top action. When the top action finishes, FinishCurAction closes
 * the dialog, optionally runs DoAction, pops the action and reopens the dialog for the next one
 * that can still show, discarding those that cannot.
 */
using System.Collections.Generic;
using UnityEngine;
using BelraVex;

public class UEQuickActionMan
{
    public enum ActionType
    {
        NONE = -1,
        NEW_EQUIP = 0,
        ACTIVE_SERVANT,
        UNLOCK_SKIN,
        ACTIVE_FLASH,
        UPGRADE_ADVENTURE,
        MOUNT_UNLOCK,
        MOUNT_TIME_LIMIT_ACTIVE,
        FREE_LOTTERY,
        UNLOCK_SERVANT_ACTIVE_SKILL,
        COUNT
    }

    /// <summary>
    /// Last in, first out: the newest prompt is shown first, and older ones wait below it until
    /// everything above them has finished.
    /// </summary>
    private Stack<UEQuickActionBase> mQuickActions = new Stack<UEQuickActionBase>();

    public UEQuickActionMan()
    {
    }

    /// <summary>
    /// Maps each ActionType to its subclass and passes this manager so the action can finish
    /// itself; NONE and COUNT reach the default branch, log an error and yield null.
    /// </summary>
    public UEQuickActionBase CreateQuickAction(ActionType type)
    {
        UEQuickActionBase quickAction = null;
        switch (type)
        {
            case ActionType.NEW_EQUIP:
                {
                    quickAction = new UEQuickNewEquip(this);
                }
                break;
            case ActionType.ACTIVE_SERVANT:
                {
                    quickAction = new UEQuickActiveServant(this);
                }
                break;
            case ActionType.UNLOCK_SKIN:
                {
                    quickAction = new UEQuickUnlockSkin(this);
                }
                break;
            case ActionType.ACTIVE_FLASH:
                {
                    quickAction = new UEQuickActiveFlash(this);
                }
                break;
            case ActionType.UPGRADE_ADVENTURE:
                {
                    quickAction = new UEQuickUpgradeAdventure(this);
                }
                break;
            case ActionType.MOUNT_UNLOCK:
                {
                    quickAction = new UEQuickMountUnLock(this);
                }
                break;
            case ActionType.MOUNT_TIME_LIMIT_ACTIVE:
                {
                    quickAction = new UEQuickMountTimeLimitActive(this);
                }
                break;
            case ActionType.FREE_LOTTERY:
                {
                    quickAction = new UEQuickFreeLottery(this);
                }
                break;
            case ActionType.UNLOCK_SERVANT_ACTIVE_SKILL:
                {
                    quickAction = new UEQuickActionServantActiveSkill(this);

                }
                break;
            default:
                {
                    UELogMan.LogError("CreateQuickAction Error, type == " + type.ToString());
                }
                break;
        }
        return quickAction;
    }
    /// <summary>
    /// True while at least one action is queued, including the one being shown.
    /// </summary>
    public bool ContainsOtherAction()
    {
        if (mQuickActions == null || mQuickActions.Count <= 0)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Shows the new top action if it can still show. Otherwise it finishes that action without
    /// running it, which pops it and calls back here. This repeats down the stack until one is
    /// shown or the stack is empty.
    /// </summary>
    private void PopupOtherAction(ActionType action = ActionType.NONE)
    {
        UEQuickActionBase nextAction = GetCurAction();
        if (nextAction != null)
        {
            if (nextAction.CanShow())
            {
                DlgQuickAction quick = UEGlobal.GetUIMan().OpenDialog<DlgQuickAction>(false);
                if (quick != null)
                {
                    quick.Init(nextAction);
                }
            }
            else
            {
                FinishCurAction(false);
            }
        }
    }

    /// <summary>
    /// Returns true only when the action was pushed. SetData runs before CanShow and Contains
    /// because both depend on the data, e.g. a NEW_EQUIP whose Tid matches a queued one counts as a
    /// duplicate and is dropped.
    /// </summary>
    public bool AddNewAction(ActionType action, object data)
    {
        UEQuickActionBase quick = CreateQuickAction(action);
        if (quick == null)
        {
            return false;
        }
        quick.SetData(data);
        if (quick.CanShow() && !mQuickActions.Contains(quick))
        {
            mQuickActions.Push(quick);
            if (mQuickActions.Count >= 1)
            {
                // Reopens the dialog on the newly pushed top action, so it replaces whatever
                // prompt was shown before.
                DlgQuickAction uiQuick = UEGlobal.GetUIMan().OpenDialog<DlgQuickAction>(false);
                if (uiQuick != null)
                {                
                    uiQuick.Init(GetCurAction());
                }
            }
            return true;
        }
        return false;

    }

    /// <summary>
    /// Only the top action is ticked, so the counters of actions below it do not advance while they
    /// wait.
    /// </summary>
    public void Tick(uint deltime)
    {
        if (GetCurAction() != null)
        {
            GetCurAction().Tick(deltime);
        }
    }

    public void FinishCurAction(bool doAction)
    {
        // The prompt closes first; DoAction then runs while the finished action is still on top,
        // and only after that is it popped.
        UEGlobal.GetUIMan().CloseDialog<DlgQuickAction>();
        UEQuickActionBase curAction = GetCurAction();
        if (curAction != null)
        {
            if (doAction)
            {
                curAction.DoAction();
            }
            if (mQuickActions.Count > 0)
            {
                mQuickActions.Pop();
            }
            // Shows whatever is now on top, or leaves the dialog closed when the stack is empty.
            PopupOtherAction(curAction.type);
        }
    }

    /// <summary>
    /// Finishes the current prompt without running its action, and only when that prompt is an
    /// UNLOCK_SKIN one.
    /// </summary>
    public void StopCurAction(ActionType type)
    {
        UEQuickActionBase currAction = GetCurAction();
        if (currAction != null && currAction.type == ActionType.UNLOCK_SKIN)
        {
            FinishCurAction(false);
        }
    }

    /// <summary>
    /// Pauses or resumes only the top action's counter.
    /// </summary>
    public void PauseCounter(bool isPause)
    {
        if (GetCurAction() != null)
        {
            GetCurAction().PauseCounter(isPause);
        }
    }

    private UEQuickActionBase GetCurAction()
    {
        if (mQuickActions.Count > 0)
        {
            return mQuickActions.Peek();
        }
        return null;
    }
}
