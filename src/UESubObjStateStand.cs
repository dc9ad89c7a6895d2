/// <summary>
/// Sub-object state tagged STATE_STAND; move and stand events switch states through its base.
/// </summary>
public class UESubObjStateStand : UESubObjState
{
    public UESubObjStateStand(UESubObjFSM fsm) : base(fsm)
    {
        idState = STATE_ID.STATE_STAND;
    }
}
