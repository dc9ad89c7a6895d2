/// <summary>
/// An NPC under a control effect; it stands again once the effect's bits are gone.
/// </summary>
public class UENPCStateControlled : UEObjState
{
    private UENPC mNPC;

    public UENPCStateControlled(UENPCFSM fsm) : base(fsm)
    {
        idState = STATE_ID.STATE_CONTROLLED;
        mNPC = fsm.NPC;
    }

    public override EVENT_RET OnEvent_Controlled()
    {
        return EVENT_RET.PROCESSED;
    }

    public override bool Tick(uint deltime)
    {
        if (!mNPC.DoHaveState(0x10000000ul) && !mNPC.DoHaveState(0x80000000ul))
        {
            ChangeToStand(EVENT_ID.EVENT_STAND);
        }
        return true;
    }
}
