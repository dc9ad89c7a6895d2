/// <summary>
/// Holds the host in the dead state, playing the die action on death and on model load and stopping
/// the death layer on the way out.
/// </summary>
public class UEHostStateDead : UEHostState
{
	public UEHostStateDead(UEHostFSM fsm) : base(fsm)
	{
		idState = STATE_ID.STATE_DEAD;
	}
	
	public override bool Tick(uint deltime)
	{
		if (!base.Tick(deltime))
			return false;
		return true;
	}
	
	public override EVENT_RET OnEvent_Dead()
	{
		PlayDeadAction(mHostPlayer.DieInSight);
		return EVENT_RET.PROCESSED;
	}

	public override void BeforeLeaveState(STATE_ID nextState, EVENT_ID evt)
	{
		base.BeforeLeaveState(nextState, evt);
		
		mHostPlayer.StopLayerAction(BelraVex.UEACTIONLAYER.DEATH_LAYER);
	}
	
	public override void BeforeChangeFromState(UEObjState preState, EVENT_ID evt)
	{
		mHostPlayer.StopActionExceptDeath();
	}
	
	public override void OnModelLoaded()
	{
        base.OnModelLoaded();
        PlayDeadAction(mHostPlayer.DieInSight);
	}
	
	void PlayDeadAction(bool dieInSight = false)
	{
        // Out-of-sight deaths start the die action at 0.99 of its length instead of at the
        // beginning.
        float normalizedTime = !dieInSight ? 0.99f : 0.0f;
	    mHostPlayer.PlayAction(UEPlayerDef.PLAYER_ACTION.ACT_DIE, false, false, normalizedTime);
	}
}
