using UnityEngine;

/// <summary>
/// The host player's state machine. Besides the shared events it hands the host's own (trace,
/// auto move, path move, perform) to the current host state, and it keeps the skill visual, the
/// joystick push and the auto move and trace in progress.
/// </summary>
public class UEHostFSM : UEObjFSM
{
    public class MovePushInfo
    {
        public bool JoystickPush;
        public bool ValidPush;
        public Vector3 PushDir;
    }

    public class AutoMoveInfo
    {
        public bool Moving;
        public UECounter Cnt = new UECounter();

        public void ResetCnt()
        {
            Cnt.Reset();
        }
    }

    public class TraceMoveInfo
    {
        public bool Tracing;
    }

    public UEHostFSM(UEHostPlayer host) : base(host)
    {
        HostPlayer = host;
        SkillVisual = new UESkillVisual(host);
        PushInfo = new MovePushInfo();
        AutoMove = new AutoMoveInfo();
        TraceMove = new TraceMoveInfo();
    }

    public UEHostPlayer HostPlayer { get; private set; }
    public UESkillVisual SkillVisual { get; private set; }
    public MovePushInfo PushInfo { get; private set; }
    public AutoMoveInfo AutoMove { get; private set; }
    public TraceMoveInfo TraceMove { get; private set; }
    /// <summary>
    /// The instruction to carry out once a trace or auto move arrives.
    /// </summary>
    public UEHostInstr AfterMoveInstr { get; set; }
    public int CurCastSkill { get; set; }

    public UEHostStateStand GetCurStateAs_Stand() { return GetCurStateAs<UEHostStateStand>(STATE_ID.STATE_STAND); }
    public UEHostStateMove GetCurStateAs_Move() { return GetCurStateAs<UEHostStateMove>(STATE_ID.STATE_MOVE); }
    public UEHostStatePathMove GetCurStateAs_PathMove() { return GetCurStateAs<UEHostStatePathMove>(STATE_ID.STATE_PATHMOVE); }
    public UEHostStateEnchant GetCurStateAs_Enchant() { return GetCurStateAs<UEHostStateEnchant>(STATE_ID.STATE_ENCHANT); }
    public UEHostStateControlled GetCurStateAs_Controlled() { return GetCurStateAs<UEHostStateControlled>(STATE_ID.STATE_CONTROLLED); }
    public UEHostStateFunritureInteraction GetCurStateAs_FunritureInteraction() { return GetCurStateAs<UEHostStateFunritureInteraction>(STATE_ID.STATE_FURNITURE_INTERACTION); }

    private T GetCurStateAs<T>(STATE_ID id) where T : UEObjState
    {
        if (curState == null || curState.idState != id)
            return null;
        return curState as T;
    }

    // The joystick's push holds for the frame in every state, so a state that reads it sees it.
    public override void Tick(uint deltime)
    {
        PushInfo.JoystickPush = HostPlayer.MoveInfo.JoystickDir != Vector2.zero;
        base.Tick(deltime);
    }

    /// <summary>
    /// Ends moves and, when asked, the skill on show, and goes back to standing.
    /// </summary>
    public void ResetState(bool stopSkill)
    {
        if (stopSkill)
        {
            SkillVisual.StopSkill();
            CurCastSkill = 0;
        }
        AutoMove.Moving = false;
        TraceMove.Tracing = false;
        AfterMoveInstr = null;
        ChangeCurState(STATE_ID.STATE_STAND, EVENT_ID.EVENT_STAND);
    }

    /// <summary>
    /// After the server set the host's position a joystick push no longer holds.
    /// </summary>
    public void OnPosReset(bool lockpos)
    {
        if (lockpos)
        {
            PushInfo.JoystickPush = false;
            PushInfo.ValidPush = false;
        }
        if (curState != null)
        {
            curState.OnModelLoaded();
        }
    }

    public void StopAutoMove(bool toStand)
    {
        AutoMove.Moving = false;
        TraceMove.Tracing = false;
        if (toStand && GetCurStateAs_Move() != null)
        {
            ChangeCurState(STATE_ID.STATE_STAND, EVENT_ID.EVENT_STAND);
        }
    }

    public void OnDyingStateChanged() { ReplayStateAction(); }
    public void OnFighingStateChanged() { ReplayStateAction(); }
    public void OnFloatingStateChanged() { ReplayStateAction(); }

    // The dying, fighting and floating poses differ, so the state plays its action again.
    private void ReplayStateAction()
    {
        if (curState != null)
        {
            curState.OnModelLoaded();
        }
    }

    protected override UEObjState NewState(STATE_ID state)
    {
        switch (state)
        {
            case STATE_ID.STATE_STAND: return new UEHostStateStand(this);
            case STATE_ID.STATE_MOVE: return new UEHostStateMove(this);
            case STATE_ID.STATE_PATHMOVE: return new UEHostStatePathMove(this);
            case STATE_ID.STATE_ENCHANT: return new UEHostStateEnchant(this);
            case STATE_ID.STATE_CONTROLLED: return new UEHostStateControlled(this);
            case STATE_ID.STATE_DEAD: return new UEHostStateDead(this);
            case STATE_ID.STATE_HUGGED: return new UEHostStateHugged(this);
            case STATE_ID.STATE_FURNITURE_INTERACTION: return new UEHostStateFunritureInteraction(this);
            case STATE_ID.STATE_WEDDINGPARADE: return new UEHostStateWeddingParade(this);
        }
        return null;
    }

    protected override EVENT_RET DispatchEvent(EVENT_ID evt)
    {
        UEHostState state = curState as UEHostState;
        if (state == null)
        {
            return base.DispatchEvent(evt);
        }
        switch (evt)
        {
            case EVENT_ID.EVENT_HP_TRACE:
                return state.OnEvent_Trace();
            case EVENT_ID.EVENT_HP_AUTOMOVE:
                return state.OnEvent_AutoMove();
            case EVENT_ID.EVENT_PATHMOVE:
                return ChangeCurState(STATE_ID.STATE_PATHMOVE, EVENT_ID.EVENT_UNKNOWN);
            case EVENT_ID.EVENT_PERFORM:
                return ChangeCurState(STATE_ID.STATE_ENCHANT, EVENT_ID.EVENT_UNKNOWN);
        }
        return base.DispatchEvent(evt);
    }
}
