using UnityEngine;

/// <summary>
/// Moving by trace or auto move. A transmit during the move holds it for a while, then it goes
/// on.
/// </summary>
public class UEHostStateMove : UEHostState
{
    private UECounter mCntTransmit = new UECounter();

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
        base.ResetState();
    }

    public override EVENT_RET OnEvent_Trace()
    {
        mHostFSM.TraceMove.Tracing = true;
        return EVENT_RET.PROCESSED;
    }

    public override EVENT_RET OnEvent_AutoMove()
    {
        mHostFSM.AutoMove.Moving = true;
        mHostFSM.AutoMove.ResetCnt();
        return EVENT_RET.PROCESSED;
    }

    public override void BeforeLeaveState(STATE_ID nextState, EVENT_ID evt)
    {
        base.BeforeLeaveState(nextState, evt);
        mHostFSM.AutoMove.Moving = false;
        mHostFSM.TraceMove.Tracing = false;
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
            if (!mCntTransmit.IncCounter(deltime))
                return true;
            mCntTransmit.pause = true;
        }
        if (!mHostFSM.AutoMove.Moving && !mHostFSM.TraceMove.Tracing)
        {
            ChangeToStand(EVENT_ID.EVENT_STAND);
        }
        return true;
    }
}
