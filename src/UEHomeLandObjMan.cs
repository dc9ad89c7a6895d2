using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the positions of the home land's fixed objects by home and kind.
/// </summary>
public class UEHomeLandObjMan : UEManager
{
    private Dictionary<long, Vector3> mObjPos = new Dictionary<long, Vector3>();

    public UEHomeLandObjMan(UEWorld world) : base(world)
    {
    }

    private static long MakeKey(uint homeTid, UEHomeLandObjType type)
    {
        return ((long)homeTid << 8) | (long)type;
    }

    /// <summary>
    /// The object's position, or UEGlobal.INVALID_POS when the home has none of that kind.
    /// </summary>
    public Vector3 GetHomeLandObjPos(uint homeTid, UEHomeLandObjType type)
    {
        Vector3 pos;
        return mObjPos.TryGetValue(MakeKey(homeTid, type), out pos) ? pos : UEGlobal.INVALID_POS;
    }

    public override bool OnLeaveWorld()
    {
        mObjPos.Clear();
        return true;
    }
}
