/*
 * Keeps a rolling log of recent gestures in a static queue that every instance shares.
 * AddPrintGesture fills it and ClearGesture empties it. OnGUI draws it oldest first, one line per
 * gesture, as a single green label covering the screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using BelraVex;

public class UEGestureProfiler : UEProfilerBase
{
    /// <summary>
    /// Static, so gestures recorded before any profiler exists still show once one draws.
    /// </summary>
    private static Queue<GestureInfo> _queGesture = new Queue<GestureInfo>();
    private const int MAX_REC_CNT = 40;

    private class GestureInfo
    {
        public string info;
        public Gesture gesture;
    }

    public override void OnGUI()
    {
        string strInfo = string.Empty;
        var enumerator = _queGesture.GetEnumerator();
        while (enumerator.MoveNext())
        {
            strInfo += GestureToStr(enumerator.Current);
            strInfo += "\n";
        }

        GUI.color = Color.green;
        GUI.Label(new Rect(0, 0, Screen.width, Screen.height), strInfo);
    }

    public static void AddPrintGesture(string info ,Gesture gesture)
    {
        GestureInfo gesInfo = new GestureInfo();
        gesInfo.info = info;
        gesInfo.gesture = gesture;

        // Enqueue, then trim: the forty-first entry pushes out the oldest, keeping at most
        // MAX_REC_CNT.
        _queGesture.Enqueue(gesInfo);
        if (_queGesture.Count > MAX_REC_CNT)
        {
            _queGesture.Dequeue();
        }
    }

    public static void ClearGesture()
    {
        _queGesture.Clear();
    }

    private string GestureToStr(GestureInfo gesInfo)
    {
        string strInfo = string.Empty;
        if (gesInfo == null)
        {
            return strInfo;
        }

        strInfo += gesInfo.info;
        strInfo += " Finger:" + gesInfo.gesture.fingerIndex;
        strInfo += " TouchCnt:" + gesInfo.gesture.touchCount;
        // Converts deltaTime from seconds to whole milliseconds, rounded: 0.0167 becomes 16.7 +
        // 0.5, truncated to 17.
        strInfo += " DelCnt:" + (int)(gesInfo.gesture.deltaTime * 1000 + 0.5f);
        strInfo += " StartPos:" + gesInfo.gesture.startPosition;
        strInfo += " Pos:" + gesInfo.gesture.position;
        strInfo += " DelPos:" + gesInfo.gesture.deltaPositionPerFrame;

        strInfo += " SwepeLen:" + gesInfo.gesture.swipeLength;
        strInfo += " SwepeVec:" + gesInfo.gesture.swipeVectorPerFrame;

        strInfo += " DelPinch:" + gesInfo.gesture.deltaPinch;

        return strInfo;
    }
}
