/*
 * Draws the current FPS with two decimals as a yellow label. It is placed at the screen's top-left
 * corner, regardless of the shared layout cursor; Update does nothing.
 */
using UnityEngine;
using BelraVex;

/// <summary>
/// 帧率Profiler
/// </summary>
public class UEFPSProfiler : UEProfilerBase
{
    public UEFPSProfiler()
    {

    }

    public override void Update()
    {
        return;
    }

    public override void OnGUI()
    {
        GUIStyle guiStyle = new GUIStyle();
        guiStyle.fontSize = UEProfiler.GetFontSize();
        guiStyle.alignment = TextAnchor.UpperLeft;
        guiStyle.normal.textColor = Color.yellow;
        string timeStr = "FPS:" + BelraVexRoot.RealTime.FPS.ToString("f2");
        GUI.Label(new Rect(0, 0, UEProfiler.GetDispColumWidth(), UEProfiler.GetDispLineHeight()), timeStr, guiStyle);
    }
}
