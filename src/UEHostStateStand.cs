/// <summary>
/// Standing; a trace or an auto move starts the move state.
/// </summary>
public class UEHostStateStand : UEHostState
{
    public UEHostStateStand(UEHostFSM fsm) : base(fsm)
    {
        idState = STATE_ID.STATE_STAND;
    }

    public override void BeforeChangeFromState(UEObjState preState, EVENT_ID evt)
    {
        base.BeforeChangeFromState(preState, evt);
        mHostPlayer.PlayStandAction(false);
    }

    public override EVENT_RET OnEvent_Stand()
    {
        return EVENT_RET.PROCESSED;
    }

    public override EVENT_RET OnEvent_Trace()
    {
        return ChangeCurState(STATE_ID.STATE_MOVE, EVENT_ID.EVENT_HP_TRACE);
    }

    public override EVENT_RET OnEvent_AutoMove()
    {
        return ChangeCurState(STATE_ID.STATE_MOVE, EVENT_ID.EVENT_HP_AUTOMOVE);
    }

    // A push of the joystick starts the move state, which walks this same tick.
    public override bool Tick(uint deltime)
    {
        if (!base.Tick(deltime))
            return false;
        if (mHostPlayer.MoveInfo.JoystickDir != UnityEngine.Vector2.zero && ChangeCurState(STATE_ID.STATE_MOVE, EVENT_ID.EVENT_UNKNOWN) == EVENT_RET.HANDLED)
        {
            return mHostFSM.curState.Tick(deltime);
        }
        return true;
    }
}
