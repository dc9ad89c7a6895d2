/// <summary>
/// A state of another player; it plays that state's action on entry and on reload.
/// </summary>
public class UEElsePlayerState : UEObjState
{
    protected UEElsePlayer mPlayer;

    public UEElsePlayerState(UEElsePlayerFSM fsm, STATE_ID id) : base(fsm)
    {
        idState = id;
        mPlayer = fsm.ElsePlayer;
    }

    public override void BeforeChangeFromState(UEObjState preState, EVENT_ID evt)
    {
        PlayStateAction(false);
    }

    public override void OnModelLoaded()
    {
        PlayStateAction(true);
    }

    public override EVENT_RET OnEvent_Dead()
    {
        if (idState == STATE_ID.STATE_DEAD)
        {
            PlayStateAction(false);
            return EVENT_RET.PROCESSED;
        }
        return base.OnEvent_Dead();
    }

    // A reload of the dead state shows the body already fallen.
    protected virtual void PlayStateAction(bool reload)
    {
        if (idState == STATE_ID.STATE_DEAD)
        {
            float normalizedTime = (reload || !mPlayer.DieInSight) ? 0.99f : 0.0f;
            mPlayer.PlayAction(UEPlayerDef.PLAYER_ACTION.ACT_DIE, false, false, normalizedTime);
        }
        else if (idState == STATE_ID.STATE_STAND)
        {
            mPlayer.PlayStandAction();
        }
    }
}
