using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Draws a debug line through a list of points (a path, a rectangle) with a line renderer.
/// </summary>
public class UEDebugRender
{
    private LineRenderer mLine;

    public List<Vector3> PosList = new List<Vector3>();

    public static bool IsDebug(int flags, DEBUG_FLAG flag)
    {
        return (flags & (int)flag) != 0;
    }

    public void CreateLineRender()
    {
        if (mLine == null)
        {
            mLine = new GameObject("DEBUG_LINE").AddComponent<LineRenderer>();
        }
    }

    /// <summary>
    /// Sets point index, growing the list as needed.
    /// </summary>
    public void SetPoint(int index, Vector3 pos)
    {
        while (PosList.Count <= index)
        {
            PosList.Add(pos);
        }
        PosList[index] = pos;
    }

    public void Update()
    {
        if (mLine == null)
            return;
        mLine.positionCount = PosList.Count;
        for (int i = 0; i < PosList.Count; i++)
        {
            mLine.SetPosition(i, PosList[i]);
        }
    }
}
