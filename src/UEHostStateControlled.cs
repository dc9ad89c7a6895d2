/// <summary>
/// Keeps the host in the controlled state while either of two state flags is set and returns it to
/// standing once both are cleared.
/// </summary>
public class UEHostStateControlled : UEHostState
{
	public UEHostStateControlled(UEHostFSM fsm) : base(fsm)
	{
		idState = STATE_ID.STATE_CONTROLLED;
	}
	
	public override bool Tick(uint deltime)
	{
		if (!mHostPlayer.DoHaveState(0x10000000ul) && !mHostPlayer.DoHaveState(0x80000000ul))
		{
			ChangeToStand(EVENT_ID.EVENT_STAND);
		}
		
		return true;
	}
	
	public override EVENT_RET OnEvent_Controlled()
	{
		return EVENT_RET.PROCESSED;
	}
}
