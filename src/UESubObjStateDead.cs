/// <summary>
/// Sub-object state tagged STATE_DEAD; move and stand events switch states through its base.
/// </summary>
public class UESubObjStateDead : UESubObjState
{
    public UESubObjStateDead(UESubObjFSM fsm) : base(fsm)
    {
        idState = STATE_ID.STATE_DEAD;
    }
}
