/// <summary>
/// Holds the host while hugged, absorbing repeated hugged events and switching straight to the
/// stand state when a stand event arrives.
/// </summary>
public class UEHostStateHugged : UEHostState
{
	public UEHostStateHugged(UEHostFSM fsm) : base(fsm)
	{
		idState = STATE_ID.STATE_HUGGED;
	}
	
	public override bool Tick(uint deltime)
	{
		if (!base.Tick(deltime))
			return false;

		return true;
	}
	
	public override EVENT_RET OnEvent_Hugged()
	{
		// ignore hugged
		return EVENT_RET.PROCESSED;
	}

	public override EVENT_RET OnEvent_Stand()
	{
		return ChangeCurState(STATE_ID.STATE_STAND, EVENT_ID.EVENT_STAND);
	}
}
