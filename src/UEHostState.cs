/// <summary>
/// Serves as the base for every host-player state, keeping the FSM and the host player taken from
/// it at construction. Each host event handler returns NORESPONSE by default, so a subclass
/// overrides only the events it reacts to, while skill interruption and death always stop the skill
/// visual first.
/// </summary>
public class UEHostState : UEObjState
{
	protected UEHostFSM	mHostFSM;
	protected UEHostPlayer mHostPlayer;

	public UEHostState(UEHostFSM fsm) : base(fsm)
	{
		mHostFSM = fsm;
		mHostPlayer = mHostFSM.HostPlayer;
	}

	public virtual EVENT_RET OnEvent_Cancel()
	{
		return EVENT_RET.NORESPONSE;
	}

	public virtual EVENT_RET OnEvent_Jump()
	{
		return EVENT_RET.NORESPONSE;
	}
    
	public virtual EVENT_RET OnEvent_AutoMove()
	{
		return EVENT_RET.NORESPONSE;
	}

	public virtual EVENT_RET OnEvent_Mine()
	{
	    return EVENT_RET.NORESPONSE;
    }

	public virtual EVENT_RET OnEvent_Use()
	{
	    return EVENT_RET.NORESPONSE;
	}

	public virtual EVENT_RET OnEvent_TouchDown()
	{
	    return EVENT_RET.NORESPONSE;
	}

	public virtual EVENT_RET OnEvent_Trace()
	{
	    return EVENT_RET.NORESPONSE;
	}

	public virtual EVENT_RET OnEvent_ServMove()
	{
	    return EVENT_RET.NORESPONSE;
	}

	public virtual EVENT_RET OnEvent_Loot()
	{
	    return EVENT_RET.NORESPONSE;
	}

	public virtual EVENT_RET OnEvent_Service()
	{
	    return EVENT_RET.NORESPONSE;
	}

	public virtual EVENT_RET OnEvent_ResetHostPos()
	{
		return EVENT_RET.NORESPONSE;
	}

	/// <summary>
	/// Stops any playing skill visual and reports the interruption as handled in every state that
	/// does not override this.
	/// </summary>
	public override EVENT_RET OnEvent_InterruptSkill()
	{
		if (mHostFSM.SkillVisual != null)
		{
			mHostFSM.SkillVisual.StopSkill();
		}
		return EVENT_RET.PROCESSED;
	}
    
	public override EVENT_RET OnEvent_Dead()
	{
		if (mHostFSM.SkillVisual != null)
		{
			mHostFSM.SkillVisual.StopSkill();
		}
		
		return base.OnEvent_Dead();
	}
	
	public override void OnModelLoaded()
	{
        base.OnModelLoaded();
        mHostPlayer.PlayStandAction(mHostPlayer.BornInSight);
	}

	/// <summary>
	/// With no host player the tick reports false and the base tick is skipped.
	/// </summary>
	public override bool Tick(uint deltime)
	{
		if (mHostPlayer == null)
			return false;

		return base.Tick(deltime);
	}
}
