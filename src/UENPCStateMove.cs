/*
 * Moves an NPC using the FSM's shared ServMove values. StartMove runs on entry or when a move
 * arrives mid-move; it hands the destination, duration and facing to the NPC and arms a counter.
 * Tick stands the NPC once the counter passes the move time.
 */
using UnityEngine;

/// <summary>
/// An NPC moving to the position the server gave, over the time it gave; it stands on arrival.
/// </summary>
public class UENPCStateMove : UEObjState
{
    private UENPC mNPC;
    private UECounter mCntMove = new UECounter();

    public UENPCStateMove(UENPCFSM fsm) : base(fsm)
    {
        idState = STATE_ID.STATE_MOVE;
        mNPC = fsm.NPC;
    }

    public float Speed { get; private set; }

    public override void BeforeChangeFromState(UEObjState preState, EVENT_ID evt)
    {
        StartMove();
    }

    public void StartMove()
    {
        UEObjFSM.ServMoveParam move = mFSM.Param.ServMove;
        Speed = move.MoveSpeed;
        // A zero or negative TimeCnt becomes 0.
        uint time = move.TimeCnt > 0 ? (uint)move.TimeCnt : 0;
        Vector3 dir = move.DestPos - mNPC.GetPos();
        dir.y = 0;
        mNPC.SetDestPos(move.DestPos, time);
        // If the flattened offset has a squared length of at most 1e-6 (e.g. the destination is
        // the current position), the server's DestDir is used for facing instead.
        mNPC.SetDestDir(dir.sqrMagnitude > 1e-6f ? dir.normalized : move.DestDir, 100);
        mNPC.PlayMoveAction(dir, 1.0f);
        mCntMove.period = time;
        mCntMove.Reset();
    }

    public override bool Tick(uint deltime)
    {
        if (mCntMove.IncCounter(deltime))
        {
            Speed = 0;
            ChangeToStand(EVENT_ID.EVENT_STAND);
        }
        return true;
    }
}
