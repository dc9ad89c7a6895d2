/*
 * Each Tick steers the host toward a destination taken from one of three sources, in this order: a
 * joystick push turned by the camera's yaw, a trace toward the after-move instruction's target, or
 * the auto-move agent's path walked by mPathIndex. AfterTransmit holds all steering for a given
 * time. When no source gives a destination the host goes to stand, and leaving the state clears
 * the trace, auto-move and joystick flags.
 */
using UnityEngine;
using BelraVex;

/// <summary>
/// Moving by trace or auto move. A transmit during the move holds it for a while, then it goes
/// on.
/// </summary>
public class UEHostStateMove : UEHostState
{
    private UECounter mCntTransmit = new UECounter();
    /// <summary>
    /// Index into the agent's path for the current map; it is set to 0 on reset and on each new
    /// auto move, so a path is walked from its first node.
    /// </summary>
    private int mPathIndex;

    public UEHostStateMove(UEHostFSM fsm) : base(fsm)
    {
        idState = STATE_ID.STATE_MOVE;
        mCntTransmit.pause = true;
    }

    public Vector3 PushDir
    {
        get { return mHostFSM.PushInfo.PushDir; }
    }

    public override void ResetState()
    {
        mCntTransmit.pause = true;
        mPathIndex = 0;
        base.ResetState();
    }

    public override EVENT_RET OnEvent_Trace()
    {
        // Trace and auto move exclude each other: starting one stops the other.
        mHostFSM.TraceMove.Tracing = true;
        mHostFSM.AutoMove.Moving = false;
        return EVENT_RET.HANDLED;
    }

    public override EVENT_RET OnEvent_AutoMove()
    {
        mHostFSM.AutoMove.Moving = true;
        mHostFSM.AutoMove.ResetCnt();
        mHostFSM.TraceMove.Tracing = false;
        mPathIndex = 0;
        return EVENT_RET.HANDLED;
    }

    public override void BeforeLeaveState(STATE_ID nextState, EVENT_ID evt)
    {
        base.BeforeLeaveState(nextState, evt);
        mHostFSM.AutoMove.Moving = false;
        mHostFSM.TraceMove.Tracing = false;
        mHostFSM.PushInfo.JoystickPush = false;
        mHostPlayer.MoveCtrl.UpdateMoveStamp(mHostPlayer.GetPos(), PushDir, false, true);
    }

    /// <summary>
    /// Holds the move for time ms after a transmit.
    /// </summary>
    public void AfterTransmit(uint time)
    {
        mCntTransmit.period = time;
        mCntTransmit.Reset();
        mCntTransmit.pause = false;
    }

    public override bool Tick(uint deltime)
    {
        if (!base.Tick(deltime))
            return false;
        if (!mCntTransmit.pause)
        {
            // While the hold runs, the state stays current but the host does not move; once the
            // counter passes its period, the hold pauses itself.
            if (!mCntTransmit.IncCounter(deltime))
                return true;
            mCntTransmit.pause = true;
        }
        Vector2 stick = mHostPlayer.MoveInfo.JoystickDir;
        mHostFSM.PushInfo.JoystickPush = stick != Vector2.zero;
        Vector3 dest;
        if (mHostFSM.PushInfo.JoystickPush)
        {
            mHostFSM.AutoMove.Moving = false;
            mHostFSM.TraceMove.Tracing = false;
            // The stick pushes the way the camera looks, turned about the vertical only.
            float yaw = BelraVex.BelraVexRoot.UECamera.Camera.transform.eulerAngles.y;
            Vector3 dir = Quaternion.Euler(0, yaw, 0) * new Vector3(stick.x, 0, stick.y);
            dest = mHostPlayer.GetPos() + dir.normalized * mHostPlayer.GetMoveSpeed();
        }
        else if (!NextDest(out dest))
        {
            // NextDest may already have changed to stand before returning false, so stand is only
            // requested if this state is still current.
            if (mHostFSM.curState == this)
            {
                ChangeToStand(EVENT_ID.EVENT_STAND);
            }
            return true;
        }
        WalkTo(dest, deltime);
        return true;
    }

    // Where the trace or the auto move goes next; false once it has arrived and run its instruction.
    private bool NextDest(out Vector3 dest)
    {
        dest = mHostPlayer.GetPos();
        UEHostInstr instr = mHostFSM.AfterMoveInstr;
        if (mHostFSM.TraceMove.Tracing)
        {
            UEObject target = instr == null ? null : UEGlobal.GetObject(instr.idTarget);
            if (target == null)
            {
                return false;
            }
            // Within touching range the host stands first and then the instruction runs, so it
            // runs from the stand state.
            if (instr.CanTouchTarget(true))
            {
                ChangeToStand(EVENT_ID.EVENT_STAND);
                instr.Excute();
                return false;
            }
            dest = target.GetPos();
            return true;
        }
        UEAutoMoveAgent agent = UEGlobal.GetAutoMoveAgent();
        if (!mHostFSM.AutoMove.Moving || agent == null || !agent.GetNextPosInCurrentMap(ref mPathIndex, ref dest))
        {
            return false;
        }
        // Farther than END_NAV_RADIUS on the ground from this node: keep walking to it.
        if (UEMathUtil.MagnitudeH(dest - mHostPlayer.GetPos()) > UEHostInstr.END_NAV_RADIUS)
        {
            return true;
        }
        if (!agent.IsMoveIndexIsLastInCurMap(mPathIndex))
        {
            mPathIndex++;
            return agent.GetNextPosInCurrentMap(ref mPathIndex, ref dest);
        }
        // Last node of this map but not of the whole move: the reached goal and this map's path
        // are dropped, and the index restarts at 0 on the next segment.
        if (!agent.IsMoveIndexIsLastOfTheMove(mPathIndex))
        {
            agent.RemoveGoalNode();
            agent.ClearCurrentInstancePath();
            mPathIndex = 0;
            return agent.GetNextPosInCurrentMap(ref mPathIndex, ref dest);
        }
        agent.Reset();
        ChangeToStand(EVENT_ID.EVENT_STAND);
        if (instr != null && instr.CanTouchTarget())
        {
            instr.Excute();
        }
        return false;
    }

    // Walks toward dest on the ground for this tick, no farther than dest, and tells the server.
    private void WalkTo(Vector3 dest, uint deltime)
    {
        Vector3 dir = dest - mHostPlayer.GetPos();
        dir.y = 0;
        float dist = dir.magnitude;
        if (dist < UEMathUtil.FLOAT_EPSILON)
        {
            return;
        }
        dir /= dist;
        // Speed is capped so this tick cannot pass dest, reading speed per second against deltime
        // in ms: dist 0.5 and deltime 50 give 10, so a move speed of 12 is cut to 10 and a speed
        // of 6 stays.
        float speed = Mathf.Min(mHostPlayer.GetMoveSpeed(), dist * 1000.0f / deltime);
        mHostFSM.PushInfo.PushDir = dir;
        mHostPlayer.SetDir(dir);
        mHostPlayer.SetPos(mHostPlayer.MoveCtrl.GroundMove(dir, speed, deltime));
        mHostPlayer.MoveCtrl.UpdateMoveStamp(mHostPlayer.GetPos(), dir, mHostFSM.PushInfo.JoystickPush, false);
    }
}
