using UnityEngine;

/// <summary>
/// Travelling along a server path; it ends when the path ends or is forced to.
/// </summary>
public class UEHostStatePathMove : UEHostState
{
    public UEHostStatePathMove(UEHostFSM fsm) : base(fsm)
    {
        idState = STATE_ID.STATE_PATHMOVE;
    }

    public Vector3 PushDir
    {
        get { return mHostPlayer.GetDir(); }
    }

    public void ForceEndPathMove()
    {
        ChangeToStand(EVENT_ID.EVENT_STAND);
    }
}
