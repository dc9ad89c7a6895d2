/// <summary>
/// An NPC's state machine: stand, move, controlled, perform and dead.
/// </summary>
public class UENPCFSM : UEObjFSM
{
    // The states that need nothing beyond their id.
    private class PlainState : UEObjState
    {
        /// <summary>
        /// Used for the enchant and dead states; it adds nothing to UEObjState beyond setting
        /// idState.
        /// </summary>
        public PlainState(UENPCFSM fsm, STATE_ID id) : base(fsm)
        {
            idState = id;
        }
    }

    public UENPCFSM(UENPC npc) : base(npc)
    {
        NPC = npc;
        // Made together with the FSM; EVENT_INTERRUPT_SKILL uses it to stop the playing skill.
        skillVisual = new UESkillVisual(npc);
    }

    public UENPC NPC { get; private set; }
    public UESkillVisual skillVisual { get; private set; }

    /// <summary>
    /// These give null when no state is current or when the id differs, even if the object's type
    /// would cast.
    /// </summary>
    public UENPCStateStand GetCurStateAs_Stand() { return curState != null && curState.idState == STATE_ID.STATE_STAND ? curState as UENPCStateStand : null; }
    public UENPCStateMove GetCurStateAs_Move() { return curState != null && curState.idState == STATE_ID.STATE_MOVE ? curState as UENPCStateMove : null; }
    public UENPCStateControlled GetCurStateAs_Controlled() { return curState != null && curState.idState == STATE_ID.STATE_CONTROLLED ? curState as UENPCStateControlled : null; }

    /// <summary>
    /// CreateState calls this only the first time each id is asked for. An id not listed gives
    /// null, which makes ChangeCurState return EVENTINVALID.
    /// </summary>
    protected override UEObjState NewState(STATE_ID state)
    {
        switch (state)
        {
            case STATE_ID.STATE_STAND: return new UENPCStateStand(this);
            case STATE_ID.STATE_MOVE: return new UENPCStateMove(this);
            case STATE_ID.STATE_CONTROLLED: return new UENPCStateControlled(this);
            case STATE_ID.STATE_ENCHANT:
            case STATE_ID.STATE_DEAD:
                return new PlainState(this, state);
        }
        return null;
    }

    protected override EVENT_RET DispatchEvent(EVENT_ID evt)
    {
        switch (evt)
        {
            case EVENT_ID.EVENT_MOVE:
                // curState is not checked for null here; OnEvent guards that, and ChangeCurState
                // has set it before dispatching.
                if (curState.idState == STATE_ID.STATE_DEAD)
                    return EVENT_RET.NORESPONSE;
                // A move arriving mid-move restarts the move from the new ServMove values.
                // ChangeCurState to the same state would return HANDLED without running the entry
                // hook, so the move would not restart.
                if (curState.idState == STATE_ID.STATE_MOVE)
                {
                    ((UENPCStateMove)curState).StartMove();
                    return EVENT_RET.PROCESSED;
                }
                // EVENT_UNKNOWN changes state only; the move state's entry hook calls StartMove
                // itself.
                return ChangeCurState(STATE_ID.STATE_MOVE, EVENT_ID.EVENT_UNKNOWN);
            case EVENT_ID.EVENT_PERFORM:
                if (curState.idState == STATE_ID.STATE_DEAD)
                    return EVENT_RET.NORESPONSE;
                return ChangeCurState(STATE_ID.STATE_ENCHANT, EVENT_ID.EVENT_UNKNOWN);
            case EVENT_ID.EVENT_INTERRUPT_SKILL:
                // The skill is stopped in every state, but only enchant changes back to stand;
                // stand is then handed EVENT_STAND too.
                skillVisual.StopSkill();
                if (curState.idState == STATE_ID.STATE_ENCHANT)
                    return ChangeCurState(STATE_ID.STATE_STAND, EVENT_ID.EVENT_STAND);
                return EVENT_RET.PROCESSED;
        }
        // Stand, dead, controlled and the other shared events go to the base dispatcher, which
        // calls the current state's handler.
        return base.DispatchEvent(evt);
    }
}
