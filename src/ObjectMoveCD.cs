using UnityEngine;

/// <summary>
/// A ground move of an object for the collision: from Pos along Dir at Velocity for TimeSec;
/// the result is the new Pos and the ground's Normal there.
/// </summary>
public class ObjectMoveCD
{
    public Vector3 Pos;
    public Vector3 Dir;
    public float Velocity;
    public float TimeSec;
    public bool TraceGnd;
    public Vector3 Normal = Vector3.up;
}
