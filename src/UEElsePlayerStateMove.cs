/*
 * Drives another player toward the destination in the FSM's ServMove parameters. Entering the
 * state starts the move, which sets the destination, the facing and the move animation. Tick then
 * advances a counter until IncCounter returns true, clears PushDir and changes to stand.
 */
using UnityEngine;

/// <summary>
/// Another player moving to the position the server gave, over the time it gave; it stands on
/// arrival.
/// </summary>
public class UEElsePlayerStateMove : UEElsePlayerState
{
    private UECounter mCntMove = new UECounter();

    public UEElsePlayerStateMove(UEElsePlayerFSM fsm) : base(fsm, STATE_ID.STATE_MOVE)
    {
    }

    public Vector3 PushDir { get; private set; }

    public void StartMove()
    {
        UEObjFSM.ServMoveParam move = mFSM.Param.ServMove;
        // A time count of 0 or less becomes 0.
        uint time = move.TimeCnt > 0 ? (uint)move.TimeCnt : 0;
        Vector3 dir = move.DestPos - mPlayer.GetPos();
        dir.y = 0;
        // Under a horizontal distance of 0.001 the direction can't be normalized, so the server's
        // DestDir is used.
        PushDir = dir.sqrMagnitude > 1e-6f ? dir.normalized : move.DestDir;
        mPlayer.SetDestPos(move.DestPos, time);
        mPlayer.SetDestDir(PushDir, 100);
        mCntMove.period = time;
        mCntMove.Reset();
        PlayStateAction(false);
    }

    protected override void PlayStateAction(bool reload)
    {
        mPlayer.PlayMoveAction(PushDir);
    }

    public override void BeforeChangeFromState(UEObjState preState, EVENT_ID evt)
    {
        StartMove();
    }

    public override bool Tick(uint deltime)
    {
        if (mCntMove.IncCounter(deltime))
        {
            PushDir = Vector3.zero;
            ChangeToStand(EVENT_ID.EVENT_STAND);
        }
        return true;
    }
}
