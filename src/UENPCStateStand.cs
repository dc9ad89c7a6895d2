/// <summary>
/// An NPC standing; it plays its stand action on entry, on reload and when its fighting state
/// changes.
/// </summary>
public class UENPCStateStand : UEObjState
{
    private UENPC mNPC;

    public UENPCStateStand(UENPCFSM fsm) : base(fsm)
    {
        idState = STATE_ID.STATE_STAND;
        mNPC = fsm.NPC;
    }

    public override void BeforeChangeFromState(UEObjState preState, EVENT_ID evt)
    {
        mNPC.PlayStandAction(mFSM.Param.Stand.revive);
    }

    public override EVENT_RET OnEvent_Stand()
    {
        mNPC.PlayStandAction(mFSM.Param.Stand.revive);
        return EVENT_RET.PROCESSED;
    }

    public override void OnModelLoaded()
    {
        mNPC.PlayStandAction();
    }

    public void OnFighingStateChanged()
    {
        mNPC.PlayStandAction();
    }
}
