/*
 * Draws an asset-loading debug panel with IMGUI in up to three columns. The first, in red, sums up
 * the DLC manager: version, download and asset queue counts, bundle and loaded-asset counts, and
 * stay-asset info. When ShowAssetInfo is set, two more columns in white list the bundles not yet
 * unloaded and the referenced assets, each with its reference count. Columns share the UEProfiler
 * layout cursor: each new column moves X right by one column width and resets Y to the start row,
 * and each label pushes Y down. Nothing is drawn, and the cursor is left alone, when there is no
 * DLC manager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BelraVex;

public class UEAssetProfiler : UEProfilerBase
{
    public const int MaxDebugCount = 10;
    /// <summary>
    /// Static, so the toggle affects every instance; false limits the panel to the summary column.
    /// </summary>
    public static bool ShowAssetInfo = true;

    public UEAssetProfiler()
    {

    }

    public override void OnGUI()
    {
        int lineCount = 0;
        GUIStyle guiStyle = new GUIStyle();
        guiStyle.fontSize = UEProfiler.GetFontSize();
        guiStyle.alignment = TextAnchor.UpperLeft;
        guiStyle.normal.textColor = Color.red;

        UEDLCMan mgr = BelraVexRoot.ResMgr.DLCMan;
        if (mgr == null)
        {
            return;
        }
        string debugInfoStr = "DLCMan:\n";
        debugInfoStr += "version: " + mgr.Version + "\n";
        debugInfoStr += "www loading count: " + BelraVexRoot.ResMgr.LoadingMan.GetDownLoadingCount() + "\n";
        debugInfoStr += "www wait count: " + BelraVexRoot.ResMgr.LoadingMan.GetWaitingCount() + "\n";
        debugInfoStr += "bundle count: " + mgr.BundleMap.GetCount() + "\n";
        debugInfoStr += "loaded assets: " + mgr.GetLoadedAssetCount() + "\n";
        debugInfoStr += "loading assets: " + BelraVexRoot.ResMgr.AssetLoadingMan.GetDownLoadingCount() + "\n";
        debugInfoStr += "waiting assets: " + BelraVexRoot.ResMgr.AssetLoadingMan.GetWaitingCount() + "\n";
        debugInfoStr += "is LoadAsync: " + mgr.LoadAsync + "\n";
        int count = 0;
        debugInfoStr += "res stay asset:\n";
        debugInfoStr += mgr.GetDebugStayAssetInfo();
        // The whole text, stay-asset info included, is counted line by line to size the first label.
        count = debugInfoStr.Split('\n').Length;
        // Split yields one element per newline plus one, so text ending in '\n' counts an empty
        // trailing line: "a\nb\n" gives 3.
        lineCount = count;
        // The summary label does not advance mCurDispPosY; the next column resets Y anyway.
        GUI.Label(new Rect(UEProfiler.mCurDispPosX, UEProfiler.mCurDispPosY, UEProfiler.GetDispColumWidth(), UEProfiler.GetDispLineHeight() * lineCount), debugInfoStr, guiStyle);

        if (!ShowAssetInfo)
        {
            return;
        }

        // Moves one column right and back to the top before the bundle list.
        UEProfiler.mCurDispPosX += UEProfiler.GetDispColumWidth();
        UEProfiler.mCurDispPosY = UEProfiler.GetDispStartPosY();
        guiStyle.normal.textColor = Color.white;

        // An empty list draws nothing, but the column step below still happens, so the asset
        // column keeps its place.
        List<UEBundle> bundleList = mgr.BundleMap.GetNotUnloadBundle();
        if (bundleList.Count > 0)
        {
            // Height starts at one line and grows by one per bundle; four bundles give a label
            // five lines tall.
            lineCount = 1;
            debugInfoStr = "loaded bundle info:\n";
            debugInfoStr += "count: " + bundleList.Count + "\n";
            foreach (UEBundle bundle in bundleList)
            {
                debugInfoStr += bundle.BundleName + " requset cnt: " + bundle.GetReferenceCount() + "\n";
                ++lineCount;
            }
            GUI.Label(new Rect(UEProfiler.mCurDispPosX, UEProfiler.mCurDispPosY, UEProfiler.GetDispColumWidth(), UEProfiler.GetDispLineHeight() * lineCount), debugInfoStr, guiStyle);
            // Moves Y past the label plus one blank line.
            UEProfiler.mCurDispPosY += UEProfiler.GetDispLineHeight() * (lineCount + 1);
        }

        UEProfiler.mCurDispPosX += UEProfiler.GetDispColumWidth();
        UEProfiler.mCurDispPosY = UEProfiler.GetDispStartPosY();
        guiStyle.normal.textColor = Color.white;

        List<UEAsset> refAssetList = mgr.GetRefAssetLst();
        // Same layout as the bundle column, built from the assets that currently hold references.
        if (refAssetList.Count > 0)
        {
            lineCount = 1;
            debugInfoStr = "using asset info:\n";
            debugInfoStr += "count: " + refAssetList.Count + "\n";
            foreach (UEAsset assetInst in refAssetList)
            {
                debugInfoStr += assetInst.AssetName + " ref: " + assetInst.Reference + "\n";
                ++lineCount;
            }
            GUI.Label(new Rect(UEProfiler.mCurDispPosX, UEProfiler.mCurDispPosY, UEProfiler.GetDispColumWidth(), UEProfiler.GetDispLineHeight() * lineCount), debugInfoStr, guiStyle);
            UEProfiler.mCurDispPosY += UEProfiler.GetDispLineHeight() * (lineCount + 1);
        }
    }
}
