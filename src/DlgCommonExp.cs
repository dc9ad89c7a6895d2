/*
 * Plays feedback for an experience gain. ReceiveExp picks a start point from the gain reason: a
 * task marker, the last pressed button, the killed monster's position mapped into UI space, or the
 * screen center. It then compares the gain with a threshold taken from a fixed value or a share of
 * the current level's required exp. Small gains show a floating tip, and larger ones are queued as
 * a tween with the tip tween manager. IncExp carries the gain, the current exp and the level into
 * that tween.
 */
using UnityEngine;

public class IncExp
{
    public IncExp(long expAdd, long exp, int level)
    {
        expInc = expAdd;
        curExp = exp;
        curLevel = level;
    }

    public long expInc
    {
        get;
        set;
    }

    public long curExp
    {
        get;
        set;
    }

    public int curLevel
    {
        get;
        set;
    }
}

public class ExpReasonType
{
    /// <summary>
    /// Values compared with the reason field of the incoming exp command.
    /// </summary>
    public const int TASK_FINISH = 4;
    public const int GET_AWARD = 5;
    public const int KILL_MONSTER = 2;
}

//经验统一
public class DlgCommonExp : DlgPanel
{
    public DlgLargeExp _largeExp;
    public Transform _mainTask;
    public Transform _regionTask;
    public Transform _center;
    /// <summary>
    /// When positive, this is a fixed small-gain threshold that overrides DIVIDING_EXP_RATE.
    /// </summary>
    public float DIVIDING_EXP_VALUE = -1;

    /// <summary>
    /// 判断经验是少的临界比    
    /// </summary>
    public float DIVIDING_EXP_RATE = -1;

    IncExp mCurCmd;

    public override void OnInit()
    {
        base.OnInit();
        // The inspector value is replaced by the dialog found at init, and it starts hidden.
        _largeExp = this.GetDialog<DlgLargeExp>();
        _largeExp.Hide();
    }

    //显示经验的Tip
    public void ReceiveExp(UEGSS2CReceiveExp cmd, long curExp, int level)
    {
        if (!IsShow())
        {
            Show();
        }
        mCurCmd = new IncExp(cmd.exp, curExp, level);
        Vector3 vec = new Vector3(0, 0, 0);
        switch (cmd.reason)
        {
            case ExpReasonType.TASK_FINISH:
                {
                    //任务
                    UETaskMan taskMan = UEGlobal.GetTaskMan();
                    if (taskMan != null)
                    {
                        var task = taskMan.GetTaskTempByID((uint)cmd.param);
                        if (task != null)
                        {
                            // A task that is neither a key task nor a region task leaves the start
                            // point at the origin.
                            if (task.IsKeyTask())
                            {
                                vec = _mainTask.position;
                            }
                            else if (task.IsRegionTask())
                            {
                                vec = _regionTask.position;
                            }
                        }
                    }
                }
                break;

            case ExpReasonType.GET_AWARD:
                {
                    //领奖
                    UIManager uiMan = UEGlobal.GetUIMan();
                    if (uiMan == null)
                    {
                        return;
                    }
                    vec = uiMan.GetLastHitButton().gameObject.transform.position;
                }

                break;

            case ExpReasonType.KILL_MONSTER:
                //杀怪
                vec = cmd.pos;
                // World to screen through the main camera, z zeroed, then back to world through
                // the 2D UI camera, so the point lands in UI space.
                vec = Camera.main.WorldToScreenPoint(vec);
                vec.z = 0;
                vec = DlgRoot.Instance.Camera2D.ScreenToWorldPoint(vec);

                break;

            default:
                {
                    UIManager uiMan = UEGlobal.GetUIMan();
                    if (uiMan == null)
                    {
                        return;
                    }

                    vec = _center.position;
                }

                break;
        }

        // Called so that CurLevelNeedExp holds the current level's requirement before the
        // threshold is computed.
        _largeExp.GetCurLevelNeedExp(mCurCmd.curLevel);

        // Example: VALUE -1, RATE 0.05 and a level need of 2000 give a threshold of 100, so a gain
        // of 80 shows the small tip. With both left at -1 the threshold is negative, so no gain of
        // zero or more takes the tip path.
        float dividingNumExp = (DIVIDING_EXP_VALUE > 0) ? DIVIDING_EXP_VALUE : (DIVIDING_EXP_RATE * _largeExp.CurLevelNeedExp);

        //经验量比较小的时候,改用Tip显示
        if (mCurCmd.expInc < dividingNumExp)
        {
            var dlg = UEGlobal.GetUIMan().OpenDialog<DlgTip3DMan>();
            if (dlg != null)
            {
                dlg.ShowSmallExpTip(vec, mCurCmd.expInc);
            }

            // The panel hides itself only when no large-exp animation is still playing.
            if (!_largeExp.IsPlaying)
            {
                Hide();
            }
        }
        else if (!_largeExp.IsPlaying && UEGlobal.GetTipTweenMan() != null)
        {
            UEGlobal.GetTipTweenMan().AddTween(UETipTweenMan.TipTweenType.Exp, mCurCmd, vec);
        }
    }
}
