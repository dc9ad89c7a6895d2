/// <summary>
/// One state of an object's state machine. The shared events move the machine to the state that
/// answers them; a state overrides the events it treats differently.
/// </summary>
public class UEObjState
{
    /// <summary>
    /// The owning machine; every state change a state asks for goes through it.
    /// </summary>
    protected UEObjFSM mFSM;

    public UEObjState(UEObjFSM fsm)
    {
        mFSM = fsm;
    }

    public STATE_ID idState { get; protected set; }

    public virtual void ResetState()
    {
    }

    public virtual bool Tick(uint deltime)
    {
        return true;
    }

    public virtual void OnModelLoaded()
    {
    }

    public virtual void BeforeLeaveState(STATE_ID nextState, EVENT_ID evt)
    {
    }

    public virtual void BeforeChangeFromState(UEObjState preState, EVENT_ID evt)
    {
    }

    /// <summary>
    /// Each default event handler returns what the machine gives back for this change, so results
    /// come from the FSM, not from the state.
    /// </summary>
    public EVENT_RET ChangeCurState(STATE_ID state, EVENT_ID evt)
    {
        return mFSM.ChangeCurState(state, evt);
    }

    public EVENT_RET ChangeToStand(EVENT_ID evt)
    {
        return ChangeCurState(STATE_ID.STATE_STAND, evt);
    }

    /// <summary>
    /// The base handlers each ask for the state matching their event and pass that event along with
    /// it.
    /// </summary>
    public virtual EVENT_RET OnEvent_Stand()
    {
        return ChangeToStand(EVENT_ID.EVENT_STAND);
    }

    public virtual EVENT_RET OnEvent_Dead()
    {
        return ChangeCurState(STATE_ID.STATE_DEAD, EVENT_ID.EVENT_DEAD);
    }

    public virtual EVENT_RET OnEvent_Controlled()
    {
        return ChangeCurState(STATE_ID.STATE_CONTROLLED, EVENT_ID.EVENT_CONTROLLED);
    }

    public virtual EVENT_RET OnEvent_Hugged()
    {
        return ChangeCurState(STATE_ID.STATE_HUGGED, EVENT_ID.EVENT_HUGGED);
    }

    public virtual EVENT_RET OnEvent_FrunitureInteraction()
    {
        return ChangeCurState(STATE_ID.STATE_FURNITURE_INTERACTION, EVENT_ID.EVENT_FURNITURE_INTERACTION);
    }

    /// <summary>
    /// The base state has nothing to interrupt, so it makes no change and returns NORESPONSE;
    /// states running a skill override this.
    /// </summary>
    public virtual EVENT_RET OnEvent_InterruptSkill()
    {
        return EVENT_RET.NORESPONSE;
    }
}
