/// <summary>
/// Holds the host with no per-tick logic until a skill interruption stops the skill visual and
/// returns it to standing.
/// </summary>
public class UEHostStateEnchant : UEHostState
{
	public UEHostStateEnchant(UEHostFSM fsm) : base(fsm)
	{
		idState = STATE_ID.STATE_ENCHANT;
	}
	
	public override bool Tick(uint deltime)
	{
		return true;
	}
	
	public override EVENT_RET OnEvent_InterruptSkill()
	{
		base.OnEvent_InterruptSkill();
		ChangeToStand(EVENT_ID.EVENT_STAND);
		
		return EVENT_RET.PROCESSED;
	}
	
	public override EVENT_RET OnEvent_Trace()
	{
		// no trace
		return EVENT_RET.NORESPONSE;
	}
}
