using UnityEngine;

/// <summary>
/// The host's box move for the collision: the box (Center, Extents) moved for TimeSec at Speed
/// along VelDirH plus ClipVel; the result tells whether it was blocked, whether it stands on a
/// surface and that surface's normal.
/// </summary>
public class HostMoveCD
{
    public Vector3 Center;
    public Vector3 Extents;
    public Vector3 VelDirH;
    public Vector3 ClipVel;
    public Vector3 ActualVel;
    public float Speed;
    public float TimeSec;
    public float StepHeight = 0.5f;
    public bool Blocked;
    public bool OnSurface;
    public Vector3 TPNormal = Vector3.up;

    public void ResetCDInfo()
    {
        Blocked = false;
        OnSurface = false;
        TPNormal = Vector3.up;
        ClipVel = Vector3.zero;
        ActualVel = Vector3.zero;
    }
}
