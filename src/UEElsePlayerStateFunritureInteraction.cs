/// <summary>
/// Another player using a piece of furniture: it turns to it, then plays the interaction until it
/// is told to end.
/// </summary>
public class UEElsePlayerStateFunritureInteraction : UEElsePlayerState
{
    /// <summary>
    /// The steps of one interaction, taken in this order by Tick.
    /// </summary>
    public enum State
    {
        NONE,
        ROTE_AND_PREPARE,
        BEGIN,
        IDLE,
        END,
    }

    public State state;

    public UEElsePlayerStateFunritureInteraction(UEElsePlayerFSM fsm) : base(fsm, STATE_ID.STATE_FURNITURE_INTERACTION)
    {
    }

    /// <summary>
    /// Clears the step so a new entry into this state starts from NONE.
    /// </summary>
    public override void ResetState()
    {
        state = State.NONE;
        base.ResetState();
    }

    public override EVENT_RET OnEvent_FrunitureInteraction()
    {
        return EVENT_RET.PROCESSED;
    }

    /// <summary>
    /// Leaving, or having no furniture, marks END. Otherwise the height difference is zeroed, so
    /// the player turns only around the vertical axis to face the furniture.
    /// </summary>
    public void RoteToInteract(UEHomeFurnitureObjBase furniture, bool isEnter)
    {
        if (!isEnter || furniture == null)
        {
            state = State.END;
            return;
        }
        UnityEngine.Vector3 dir = furniture.GetPos() - mPlayer.GetPos();
        dir.y = 0;
        mPlayer.SetDestDir(dir, 100);
        state = State.ROTE_AND_PREPARE;
    }

    /// <summary>
    /// Moves one step per tick: ROTE_AND_PREPARE, then BEGIN, then IDLE. IDLE holds until
    /// RoteToInteract sets END, and END returns to NONE and changes to stand.
    /// </summary>
    public override bool Tick(uint deltime)
    {
        switch (state)
        {
            case State.ROTE_AND_PREPARE:
                state = State.BEGIN;
                break;
            case State.BEGIN:
                state = State.IDLE;
                break;
            case State.END:
                state = State.NONE;
                ChangeToStand(EVENT_ID.EVENT_STAND);
                break;
        }
        return true;
    }
}
