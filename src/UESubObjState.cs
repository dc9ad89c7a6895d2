/// <summary>
/// A sub-object's state: stand, move and dead events each move it to that state.
/// </summary>
public class UESubObjState : UEObjState
{
    public UESubObjState(UESubObjFSM fsm) : base(fsm)
    {
    }

    public virtual EVENT_RET OnEvent_Move()
    {
        return ChangeCurState(STATE_ID.STATE_MOVE, EVENT_ID.EVENT_MOVE);
    }

    public override EVENT_RET OnEvent_Stand()
    {
        return ChangeCurState(STATE_ID.STATE_STAND, EVENT_ID.EVENT_STAND);
    }
}
