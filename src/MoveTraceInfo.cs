using UnityEngine;

/// <summary>
/// A walking move for the collision: a box of half size Extent from Start, wishing to go along
/// WishDir at WishSpd with the acceleration, gravity and step height given; End is where it got.
/// </summary>
public class MoveTraceInfo
{
    public Vector3 Start;
    public Vector3 End;
    public Vector3 Extent;
    public Vector3 WishDir;
    public Vector3 Velocity;
    public Vector3 TPNormal = Vector3.up;
    public float WishSpd;
    public float Accel;
    public float Gravity;
    public float MaxFallSpd;
    public float StepHeight;
    public float Slope;
    public float TimeSec;
}
