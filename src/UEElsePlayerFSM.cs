/// <summary>
/// Another player's state machine: stand, move, perform, controlled, furniture and dead.
/// </summary>
public class UEElsePlayerFSM : UEObjFSM
{
    public UEElsePlayerFSM(UEElsePlayer player) : base(player)
    {
        ElsePlayer = player;
        skillVisual = new UESkillVisual(player);
    }

    public UEElsePlayer ElsePlayer { get; private set; }
    public UESkillVisual skillVisual { get; private set; }

    /// <summary>
    /// Each of these returns the current state only when its id matches, so a state of another id
    /// gives null rather than a wrong cast.
    /// </summary>
    public UEElsePlayerStateMove GetCurStateAs_Move() { return curState != null && curState.idState == STATE_ID.STATE_MOVE ? curState as UEElsePlayerStateMove : null; }
    public UEElsePlayerStateControlled GetCurStateAs_Controlled() { return curState != null && curState.idState == STATE_ID.STATE_CONTROLLED ? curState as UEElsePlayerStateControlled : null; }
    public UEElsePlayerStateFunritureInteraction GetCurStateAs_FunritureInteraction() { return curState != null && curState.idState == STATE_ID.STATE_FURNITURE_INTERACTION ? curState as UEElsePlayerStateFunritureInteraction : null; }

    /// <summary>
    /// These three handlers do no work of their own; they pass the change on to the model-loaded
    /// handling so the current state can react to it.
    /// </summary>
    public void OnDyingStateChanged() { OnModelLoaded(); }
    public void OnFighingStateChanged() { OnModelLoaded(); }
    public void OnFloatingStateChanged() { OnModelLoaded(); }

    /// <summary>
    /// Stand, enchant and dead share the plain UEElsePlayerState, told apart only by the id passed
    /// in; any id not listed gives null.
    /// </summary>
    protected override UEObjState NewState(STATE_ID state)
    {
        switch (state)
        {
            case STATE_ID.STATE_MOVE: return new UEElsePlayerStateMove(this);
            case STATE_ID.STATE_CONTROLLED: return new UEElsePlayerStateControlled(this);
            case STATE_ID.STATE_FURNITURE_INTERACTION: return new UEElsePlayerStateFunritureInteraction(this);
            case STATE_ID.STATE_STAND:
            case STATE_ID.STATE_ENCHANT:
            case STATE_ID.STATE_DEAD:
                return new UEElsePlayerState(this, state);
        }
        return null;
    }

    /// <summary>
    /// Expects a current state to be set, since curState is read without a check. A dead player
    /// ignores move and perform. A move while already moving restarts the move in place instead of
    /// entering the state again, while perform always enters enchant. Interrupt stops the skill
    /// visual in every state but leaves for stand only from enchant. Every other event goes to the
    /// base dispatch.
    /// </summary>
    protected override EVENT_RET DispatchEvent(EVENT_ID evt)
    {
        switch (evt)
        {
            case EVENT_ID.EVENT_MOVE:
                if (curState.idState == STATE_ID.STATE_DEAD)
                    return EVENT_RET.NORESPONSE;
                if (curState.idState == STATE_ID.STATE_MOVE)
                {
                    ((UEElsePlayerStateMove)curState).StartMove();
                    return EVENT_RET.PROCESSED;
                }
                return ChangeCurState(STATE_ID.STATE_MOVE, EVENT_ID.EVENT_UNKNOWN);
            case EVENT_ID.EVENT_PERFORM:
                if (curState.idState == STATE_ID.STATE_DEAD)
                    return EVENT_RET.NORESPONSE;
                return ChangeCurState(STATE_ID.STATE_ENCHANT, EVENT_ID.EVENT_UNKNOWN);
            case EVENT_ID.EVENT_INTERRUPT_SKILL:
                skillVisual.StopSkill();
                if (curState.idState == STATE_ID.STATE_ENCHANT)
                    return ChangeCurState(STATE_ID.STATE_STAND, EVENT_ID.EVENT_STAND);
                return EVENT_RET.PROCESSED;
        }
        return base.DispatchEvent(evt);
    }
}
