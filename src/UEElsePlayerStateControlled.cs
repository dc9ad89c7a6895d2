/// <summary>
/// Another player under a control effect; it stands again once the effect's bits are gone.
/// </summary>
public class UEElsePlayerStateControlled : UEElsePlayerState
{
    public UEElsePlayerStateControlled(UEElsePlayerFSM fsm) : base(fsm, STATE_ID.STATE_CONTROLLED)
    {
    }

    public override EVENT_RET OnEvent_Controlled()
    {
        return EVENT_RET.PROCESSED;
    }

    public override bool Tick(uint deltime)
    {
        if (!mPlayer.DoHaveState(0x10000000ul) && !mPlayer.DoHaveState(0x80000000ul))
        {
            ChangeToStand(EVENT_ID.EVENT_STAND);
        }
        return true;
    }
}
