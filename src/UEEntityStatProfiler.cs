/*
 * Gathers entity statistics from the current scene's entity manager and shows them as coloured
 * IMGUI labels. Update throttles collection to once per half second of real time. CollectStatInfo
 * rebuilds a UEStatistic snapshot of counts and newline-separated "PathName_GUID" lists. OnGUI
 * only reads that snapshot every frame. The display spans three columns: a summary with the
 * visible and hidden lists, then the add and delete lists, then the precache list, all placed with
 * the shared UEProfiler cursor.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BelraVex;

/// <summary>
/// 实体统计Profiler
/// </summary>
public class UEEntityStatProfiler : UEProfilerBase
{
    /// <summary>
    /// Snapshot of one collection pass. Each count pairs with a name string that holds one line per
    /// counted entity.
    /// </summary>
    public class UEStatistic
    {
        /// <summary>
        /// 总体驻留内存
        /// </summary>
        public ulong ResidentMemory;
        public int NumTickEntity;
        public int NumAddEntity;
        public int NumDelEntity;
        public int NumPreCacheEntity;
        public int NumEnableTickEntity;
        public int NumUnableTickEntity;
        public string EnableTickNameStr;
        public string UnableTickNameStr;
        public string EnableAddNameStr;
        public string EnableDelNameStr;
        public string EnablePreCacheNameStr;

        public UEStatistic()
        {
        }

        /// <summary>
        /// Empties every field so the next pass can append from scratch; strings become empty
        /// rather than null, so OnGUI can concatenate them safely.
        /// </summary>
        public void Reset()
        {
            ResidentMemory = 0;
            NumTickEntity = 0;
            NumAddEntity = 0;
            NumDelEntity = 0;
            NumPreCacheEntity = 0;
            NumEnableTickEntity = 0;
            NumUnableTickEntity = 0;
            EnableTickNameStr = string.Empty;
            UnableTickNameStr = string.Empty;
            EnableAddNameStr = string.Empty;
            EnableDelNameStr = string.Empty;
            EnablePreCacheNameStr = string.Empty;
        }
    }

    private UEStatistic mStatInfo = new UEStatistic();
    private float mLastTimeRec;
    /// <summary>
    /// Seconds of real time between collections.
    /// </summary>
    private float mUpdateInterval = 0.5f;

    public UEEntityStatProfiler()
    {
        // Starting the clock at construction delays the first collection by one interval, so
        // roughly the first half second shows zeros.
        mLastTimeRec = Time.realtimeSinceStartup;
    }

    public override void Update()
    {
        // Strict comparison: with mLastTimeRec at 10.0, collection runs on the first frame after
        // 10.5.
        if (Time.realtimeSinceStartup > mLastTimeRec + mUpdateInterval)
        {
            mLastTimeRec = Time.realtimeSinceStartup;
            CollectStatInfo();
        }
    }

    /// <summary>
    /// 信息更新
    /// </summary>
    private void CollectStatInfo()
    {
        // Resetting before the null checks makes a missing scene or entity manager show zeros
        // instead of stale data.
        mStatInfo.Reset();

        UEScene scene = BelraVexRoot.Scene;
        if (scene == null)
        {
            return;
        }

        UEScnEntityMan entityMan = scene.EntityMan;
        if (entityMan == null)
        {
            return;
        }

        Dictionary<long, UEEntity> dicTickEntity = entityMan.GetEntityDic();
        Dictionary<long, UEEntity> dicEntity = entityMan.GetEntityDic();
	    var dicEnum = dicEntity.GetEnumerator();
        // Counts every dictionary entry, including null values that the loop skips, so the visible
        // and hidden counts can add up to less.
        mStatInfo.NumTickEntity = dicEntity.Count;

        UEEntity entity = null;
        while (dicEnum.MoveNext())
        {
            entity = dicEnum.Current.Value;
            if (entity == null)
            {
                continue;
            }
            // Visible entities count as tick-enabled and hidden ones as tick-disabled.
            if (entity.Visible)
            {
                mStatInfo.NumEnableTickEntity++;
                mStatInfo.EnableTickNameStr += entity.PathName + "_" + entity.GUID + "\n";
            }
            else
            {
                mStatInfo.NumUnableTickEntity++;
                mStatInfo.UnableTickNameStr += entity.PathName + "_" + entity.GUID + "\n";
            }
        }

        // The pending-add, pending-delete and precache lists are each counted and named in the
        // same PathName_GUID format.
        List<UEEntity> lstAdd = entityMan.GetAddlst();
        mStatInfo.NumAddEntity = lstAdd.Count;
        foreach (UEEntity temp in lstAdd)
        {
            mStatInfo.EnableAddNameStr += temp.PathName + "_" + temp.GUID + "\n";
        }

        List<UEEntity> lstDel = entityMan.GetDellst();
        mStatInfo.NumDelEntity = lstDel.Count;
        foreach (UEEntity temp in lstDel)
        {
            mStatInfo.EnableDelNameStr += temp.PathName + "_" + temp.GUID + "\n";
        }

        List<UEEntity> precacheLst = entityMan.GetPreCachelst();
        mStatInfo.NumPreCacheEntity = precacheLst.Count;
        foreach (UEEntity temp in precacheLst)
        {
            mStatInfo.EnablePreCacheNameStr += temp.PathName + "_" + temp.GUID + "\n";
        }
    }

    public override void OnGUI()
    {
        int lineCount = 0;

        GUIStyle guiStyle = new GUIStyle();
        guiStyle.fontSize = UEProfiler.GetFontSize();
        guiStyle.alignment = TextAnchor.UpperLeft;
        guiStyle.normal.textColor = Color.yellow;

        float mem = (float)1024 * 1024;

        
        string debugInfoStr = "FPS: " + BelraVexRoot.RealTime.FPS.ToString("f2") + "\n";
        guiStyle.normal.textColor = Color.blue;

        debugInfoStr = "Object Number:\n";
        debugInfoStr += "EntityNum: " + mStatInfo.NumTickEntity + "\n";
        debugInfoStr += "EnableTickEntityNum: " + mStatInfo.NumEnableTickEntity + "\n";
        debugInfoStr += "UnableTickEntityNum: " + mStatInfo.NumUnableTickEntity + "\n";
        debugInfoStr += "AddEntityNum: " + mStatInfo.NumAddEntity + "\n";
        debugInfoStr += "DelEntityNum: " + mStatInfo.NumDelEntity + "\n";
        debugInfoStr += "PreCacheEntityNum: " + mStatInfo.NumPreCacheEntity + "\n";
        // Fixed at seven: the header plus the six counter lines above.
        lineCount = 7;
        GUI.Label(new Rect(UEProfiler.mCurDispPosX, UEProfiler.mCurDispPosY, UEProfiler.GetDispColumWidth(), UEProfiler.GetDispLineHeight() * lineCount), debugInfoStr, guiStyle);
        // Each section moves Y down by its height plus one blank line, so the sections stack
        // without overlapping.
        UEProfiler.mCurDispPosY += UEProfiler.GetDispLineHeight() * (lineCount + 1);

        // Header plus one line per name; the count and the name string come from the same pass, so
        // they agree.
        lineCount = mStatInfo.NumEnableTickEntity + 1;
        guiStyle.normal.textColor = Color.red;
        debugInfoStr = "EnableTickEntity:" + mStatInfo.NumEnableTickEntity + "\n";
        debugInfoStr += mStatInfo.EnableTickNameStr;
        GUI.Label(new Rect(UEProfiler.mCurDispPosX, UEProfiler.mCurDispPosY, UEProfiler.GetDispColumWidth(), UEProfiler.GetDispLineHeight() * lineCount), debugInfoStr, guiStyle);
        UEProfiler.mCurDispPosY += UEProfiler.GetDispLineHeight() * (lineCount + 1);

        lineCount = mStatInfo.NumUnableTickEntity + 1;
        guiStyle.normal.textColor = Color.gray;
        debugInfoStr = "UnableTickEntity:" + mStatInfo.NumUnableTickEntity + "\n";
        debugInfoStr += mStatInfo.UnableTickNameStr;
        GUI.Label(new Rect(UEProfiler.mCurDispPosX, UEProfiler.mCurDispPosY, UEProfiler.GetDispColumWidth(), UEProfiler.GetDispLineHeight() * lineCount), debugInfoStr, guiStyle);
        UEProfiler.mCurDispPosY += UEProfiler.GetDispLineHeight() * (lineCount + 1);

        // Second column: the pending-add and pending-delete lists, starting from the top edge.
        UEProfiler.mCurDispPosX += UEProfiler.GetDispColumWidth();
        UEProfiler.mCurDispPosY = 0;

        debugInfoStr = "AddEntityNum: " + mStatInfo.NumAddEntity + "\n";
        guiStyle.normal.textColor = Color.yellow;
        lineCount = mStatInfo.NumAddEntity + 1;
        debugInfoStr += mStatInfo.EnableAddNameStr;
        GUI.Label(new Rect(UEProfiler.mCurDispPosX, UEProfiler.mCurDispPosY, UEProfiler.GetDispColumWidth(), UEProfiler.GetDispLineHeight() * lineCount), debugInfoStr, guiStyle);
        UEProfiler.mCurDispPosY += UEProfiler.GetDispLineHeight() * (lineCount + 1);

        debugInfoStr = "DelEntityNum: " + mStatInfo.NumDelEntity + "\n";
        guiStyle.normal.textColor = Color.gray;
        lineCount = mStatInfo.NumDelEntity + 1;
        debugInfoStr += mStatInfo.EnableDelNameStr;
        GUI.Label(new Rect(UEProfiler.mCurDispPosX, UEProfiler.mCurDispPosY, UEProfiler.GetDispColumWidth(), UEProfiler.GetDispLineHeight() * lineCount), debugInfoStr, guiStyle);
        UEProfiler.mCurDispPosY += UEProfiler.GetDispLineHeight() * (lineCount + 1);

        // Third column: the precache list, laid out the same way.
        UEProfiler.mCurDispPosX += UEProfiler.GetDispColumWidth();
        UEProfiler.mCurDispPosY = 0;
        debugInfoStr = "PreCacheEntityNum: " + mStatInfo.NumPreCacheEntity + "\n";
        guiStyle.normal.textColor = Color.blue;
        lineCount = mStatInfo.NumPreCacheEntity + 1;
        debugInfoStr += mStatInfo.EnablePreCacheNameStr;
        GUI.Label(new Rect(UEProfiler.mCurDispPosX, UEProfiler.mCurDispPosY, UEProfiler.GetDispColumWidth(), UEProfiler.GetDispLineHeight() * lineCount), debugInfoStr, guiStyle);
        UEProfiler.mCurDispPosY += UEProfiler.GetDispLineHeight() * (lineCount + 1);

    }
}
