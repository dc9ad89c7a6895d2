/*
 * Loads one asset bundle from a file path, either synchronously or by polling an async request,
 * and reports the result through the load param's callback. BeginLoad skips the load when the name
 * is empty or the bundle is already loaded. Otherwise Update polls the request each frame until it
 * finishes or passes MaxLoadTime, and CanDestroy tells the owning manager when to drop the entry.
 */
using System;
using BelraVex;
using UnityEngine;

namespace BelraVex
{
public class UEBundleLoading
{
    /// <summary>
    /// Seconds of accumulated Time.deltaTime that an async load may run before Update gives up and
    /// marks it Dead.
    /// </summary>
    internal static int MaxLoadTime = 15;

    private float mBeginLoadTime;

    private AssetBundleCreateRequest mLoadRequest;

    private AssetBundle mAssetBundle;

    public UEBundleLoading(UEBundleLoadParam param)
    {
        Param = param;
    }

    public float LoadTime { get; set; }

    public LoadState State { get; set; }

    public UEBundleLoadParam Param { get; set; }

    public bool IsDone
    {
        get
        {
            return State == LoadState.Done;
        }
    }

    public float Progress
    {
        get
        {
            return GetProgerss();
        }
    }

    public AssetBundle GetAssetBundle()
    {
        return mAssetBundle;
    }

    public bool IsValid()
    {
        return mAssetBundle != null;
    }

    public bool CanDestroy()
    {
        return State == LoadState.Delete || State == LoadState.Dead;
    }

    public bool IsLoading(string name)
    {
        return Param.Name == name;
    }

    private bool IsFinished()
    {
        if (State != LoadState.Done)
            return false;
        return true;
    }

    /// <summary>
    /// Reports 1 when no async request exists, as after a synchronous or skipped load.
    /// </summary>
    private float GetProgerss()
    {
        if (mLoadRequest == null)
            return 1f;
        return mLoadRequest.progress;
    }

    public bool BeginLoad()
    {
        if (string.IsNullOrEmpty(Param.Name))
        {
            UELogMan.LogMsg("load www BeginLoad " + Param.Name + " name is null ", LoggerFile.LF_DEFAULT);
            Param.CallBack(this);
            State = LoadState.Delete;
            return false;
        }
        // A bundle already loaded elsewhere is not loaded again; the callback runs and the entry
        // is marked for removal.
        UEBundle bd = BelraVexRoot.ResMgr.DLCMan.GetBundleByBundleName(Param.Name);
        if (bd != null && bd.IsLoaded)
        {
            Param.CallBack(this);
            State = LoadState.Delete;
            return true;
        }
        LoadTime = Time.realtimeSinceStartup;
        mBeginLoadTime = 0f;
        State = LoadState.Loading;
        
        var url = UEWWWUtil.GetBundleFilePathForLoadFromFile(Param.Name, Param.FromStreamingAssets );
        if (Param.AsyncType == LOAD_ASYNC.SYNC)
        {
            // State becomes Done before the callback, so the callback sees IsDone. A failed file
            // load leaves GetAssetBundle null, which IsValid reports.
            mAssetBundle = AssetBundle.LoadFromFile( url );
            State = LoadState.Done;
            Param.CallBack(this);
            return true;
        }
        mLoadRequest = AssetBundle.LoadFromFileAsync(url);
        return true;
    }

    public void Update()
    {
        if (mLoadRequest == null || State != LoadState.Loading)
        {
            return;
        }

        if (mLoadRequest.isDone)
        {
            mAssetBundle = mLoadRequest.assetBundle;
            State = LoadState.Done;
            Param.CallBack(this);
        }
        else
        {
            mBeginLoadTime += Time.deltaTime;
            // On timeout the callback runs while State is still Loading and GetAssetBundle is
            // null, and only then is the entry marked Dead.
            if (mBeginLoadTime >= MaxLoadTime)
            {
                Param.CallBack(this);
                State = LoadState.Dead;
                UELogMan.LogError("dead link: " + Param.Name, LoggerFile.LF_DEFAULT);
            }
        }
    }

    /// <summary>
    /// Only drops this object's references; the AssetBundle itself is not unloaded here.
    /// </summary>
    public void Release()
    {
        mAssetBundle = null;
        if (mLoadRequest != null)
        {
            mLoadRequest = null;
        }
        State = LoadState.None;
    }

}
}
