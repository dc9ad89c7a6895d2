/*
 * Keeps the last 30 log strings in a fixed-size ring buffer and draws them in yellow, newest
 * first, at the shared UEProfiler cursor.
 */
using System;
using UnityEngine;
using UnityEngine.Profiling;

using BelraVex;

public class UELogProfiler : UEProfilerBase
{
    /// <summary>
    /// Ring capacity; once full, the next AddLog overwrites the oldest entry.
    /// </summary>
    const int MAX_LOG_NUM = 30;
    private string[] mArrLogs;
    /// <summary>
    /// Slot the next AddLog writes to; it also marks the newest entry as the slot just before it.
    /// </summary>
    private int mCurIndex;

    public UELogProfiler()
    {
        mArrLogs = new string[MAX_LOG_NUM];
    }

    public override void Update() 
    {

    }

    public override void OnGUI() 
    {
        int nLines = 0;
        GUIStyle guiStyle = new GUIStyle();
        guiStyle.fontSize = UEProfiler.GetFontSize();
        guiStyle.alignment = TextAnchor.UpperLeft;
        guiStyle.normal.textColor = Color.yellow;

        string strMsg = string.Empty;
        // Starts at the newest entry and walks backward, wrapping below zero; with mCurIndex 0
        // after a wrap, index -1 becomes 29.
        int nIndex = mCurIndex - 1;
        for (int i = 0; i < MAX_LOG_NUM; i++)
        {
            if (nIndex < 0)
            {
                nIndex += MAX_LOG_NUM;
            }
            // A null or empty slot ends the listing, so before the buffer fills only the stored
            // entries are drawn.
            if (String.IsNullOrEmpty(mArrLogs[nIndex]))
            {
                break;
            }
            strMsg += mArrLogs[nIndex] + "\n";
            nLines++;
            nIndex--;
        }
        GUI.Label(new Rect(UEProfiler.mCurDispPosX, UEProfiler.mCurDispPosY, UEProfiler.GetDispColumWidth(), UEProfiler.GetDispLineHeight() * nLines), strMsg, guiStyle);
        UEProfiler.mCurDispPosY += UEProfiler.GetDispLineHeight() * (nLines + 1);
    }

    /// <summary>
    /// Writes to the current slot, then advances modulo 30, so index 29 is followed by 0.
    /// </summary>
    public void AddLog(string log)
    {
        mArrLogs[mCurIndex] = log;
        ++mCurIndex;
        mCurIndex = mCurIndex % MAX_LOG_NUM;
    }
}
