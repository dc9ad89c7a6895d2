/*
 * Draws the scene data MD5 and the per-type scene data listing as two red columns at the shared
 * UEProfiler cursor.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Profiling;

using BelraVex;

public class UEScnInfoProfiler : UEProfilerBase
{
    const int msgCount = 10;
    override public void OnGUI()
    {
        int nLines = 0;
        GUIStyle guiStyle = new GUIStyle();
        // Uses a fixed font size of 19 instead of UEProfiler.GetFontSize().
        guiStyle.fontSize = 19;
        guiStyle.alignment = TextAnchor.UpperLeft;
        guiStyle.normal.textColor = Color.red;

        string strMsg = "ScnInfo:\n";
        strMsg += GetScnDataMd5();
        // Fixed label height; it does not depend on the length of the MD5 text.
        nLines = 7;
        GUI.Label(new Rect(UEProfiler.mCurDispPosX, UEProfiler.mCurDispPosY, UEProfiler.GetDispColumWidth(), UEProfiler.GetDispLineHeight() * nLines), strMsg, guiStyle);
        UEProfiler.mCurDispPosY += UEProfiler.GetDispLineHeight() * (nLines + 1);

 
        // Starts a second column 500 px to the right, back at the top start Y.
        UEProfiler.mCurDispPosX += 500;
        UEProfiler.mCurDispPosY = UEProfiler.GetDispStartPosY();
        strMsg = GetSceneDataInfo();
        nLines = 9;
        GUI.Label(new Rect(UEProfiler.mCurDispPosX, UEProfiler.mCurDispPosY, UEProfiler.GetDispColumWidth(), UEProfiler.GetDispLineHeight() * nLines), strMsg, guiStyle);
        UEProfiler.mCurDispPosY += UEProfiler.GetDispLineHeight() * (nLines + 1);
    }

    /// <summary>
    /// Returns the header plus the current world's MD5, or only the header when there is no world.
    /// </summary>
    protected string GetScnDataMd5()
    {
        string strInfo = "scndatamd5: \n" ;
        UEWorld curWorld = UEGlobal.GetCurWorld();
        if (curWorld != null)
        {
            strInfo += curWorld.GetScnDataMd5();
        }
        return strInfo;
    }

    /// <summary>
    /// Returns an empty string when no scene exists; otherwise it gives a count line per scene data
    /// type.
    /// </summary>
    protected string GetSceneDataInfo()
    {
        if (BelraVexRoot.Scene == null)
        {
            return String.Empty;
        }

        string strInfo = "scndata(id和套数): \n";
        for (int scnType=0; scnType < 8; scnType++)
        {
            int nCount = 0;
            Dictionary<uint, UEScnData> dictScnData = BelraVexRoot.Scene.GetScnDataDict((ScnDataType)scnType);
            strInfo += ((ScnDataType)scnType).ToString() + " count: " + dictScnData.Keys.Count + "\n";
            foreach(KeyValuePair<uint, UEScnData> curData in dictScnData)
            {
                // Breaks the line after every three entries.
                if (nCount >= 3)
                {
                    strInfo += "\n";
                    nCount = 0;
                }
                strInfo += " id: " + curData.Key + " dataset: " + curData.Value.DatSet + ",";
                nCount++;
            }
            strInfo += "\n";
        }
        return strInfo;
    }
}
