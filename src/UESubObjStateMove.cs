/// <summary>
/// Sub-object state tagged STATE_MOVE; move and stand events switch states through its base.
/// </summary>
public class UESubObjStateMove : UESubObjState
{
    public UESubObjStateMove(UESubObjFSM fsm) : base(fsm)
    {
        idState = STATE_ID.STATE_MOVE;
    }
}
