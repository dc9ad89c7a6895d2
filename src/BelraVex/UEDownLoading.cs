/*
 * Downloads one file through Unity's WWW, can save its bytes under the persistent data path, and
 * reports through the callbacks held in a UELoadParam. BeginLoad starts the request and Update
 * polls it each frame until it finishes or exceeds MaxLoadTime. The param's CallBack then runs the
 * callbacks once and marks the entry Delete, so the owning manager drops it. Because UELoadParam
 * is a struct, the download keeps its own copy and Param hands out copies.
 */
using UnityEngine;
using System.IO;
using System;

namespace BelraVex
{
public struct UELoadParam
{
    public string Name;
    public LOADPRIORITY Priority;
    public bool SaveBundle;
    public Action<string, UEDownLoading> CallAction;

    public bool FromStreamingAssets;

    public float LoadTime;

    /// <summary>
    /// As this is a struct, adding to a copy, such as one read from Param, leaves the stored param
    /// unchanged.
    /// </summary>
    public void AddCallBack(Action<string, UEDownLoading> callback)
    {
        if (callback == null)
        {
            return;
        }
        CallAction += callback;
    }

    public void CallBack(UEDownLoading loading)
    {
        if (UEPlatform.Platform.ShowLoadDebugLog)
        {
            LoadTimeLog();
        }
        
        if (Priority == LOADPRIORITY.HIGHEST)
        {
            UELogMan.LogMsg("load www callback " + Name + " use time: " + LoadTime + " acton: " +  CallAction, LoggerFile.LF_DEFAULT);
        }
        
        // Callbacks run once and are then cleared. The state is set to Delete afterwards,
        // overwriting a Done that was set before the call.
        if (CallAction != null)
        {
            CallAction(Name, loading);
            CallAction = null;
        }
        loading.State = LoadState.Delete;
    }

    public void ReleaseReferenceLoading()
    {
        CallAction = null;
    }

    public void LoadTimeLog()
    {
        UELogMan.LogMsg("load www " + Name + " use time: " + LoadTime , LoggerFile.LF_DEFAULT);
    }
}

public class UEDownLoading
{
    internal static int MaxLoadTime = 15;

    /// <summary>
    /// Held as a field so that CallBack, called on it directly, clears the stored callbacks rather
    /// than those of a copy.
    /// </summary>
    private UELoadParam mParam;

    private float mBeginLoadTime;

    private WWW mLoad;

    public UEDownLoading(UELoadParam param)
    {
        mParam = param;
    }

    public float LoadTime { get; set; }

    public LoadState State { get; set; }

    public WWW WWWLoad
    {
        get
        {
            return mLoad;
        }
    }

    public UELoadParam Param
    {
        get
        {
            return mParam;
        }
        set
        {
            mParam = value;
        }
    }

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

    public bool IsValid()
    {
        return mLoad != null && string.IsNullOrEmpty(mLoad.error);
    }

    public bool CanDestroy()
    {
        return State == LoadState.Delete || State == LoadState.Dead;
    }

    public bool IsLoading(string name)
    {
        return mParam.Name == name;
    }

    private bool IsFinished()
    {
        if (State != LoadState.Done)
            return false;
        return true;
    }

    /// <summary>
    /// Reads the WWW directly, so it needs BeginLoad to have created one.
    /// </summary>
    private float GetProgerss()
    {
        return mLoad.progress;
    }

    public bool BeginLoad()
    {
        if (string.IsNullOrEmpty(mParam.Name))
        {
            UELogMan.LogMsg("load www BeginLoad " + mParam.Name + " name is null ", LoggerFile.LF_DEFAULT);
            mParam.CallBack(this);
            State = LoadState.Delete;
            return false;
        }
        if (mParam.Priority == LOADPRIORITY.HIGHEST)
        {
            UELogMan.LogMsg("load www BeginLoad " + mParam.Name + " use time: " + LoadTime, LoggerFile.LF_DEFAULT);
        }
        LoadTime = Time.realtimeSinceStartup;
        mLoad = UEWWWUtil.CreateWWW(mParam.Name, mParam.FromStreamingAssets);
        mBeginLoadTime = 0f;
        State = LoadState.Loading;
        return true;
    }

    private bool SaveAssetBundle()
    {
        if (!mParam.SaveBundle)
            return true;
        byte[] bytes = mLoad.bytes;
        if (bytes == null)
        {
            // Returns false, so Update skips the callback and the manager drops the entry.
            State = LoadState.Delete;
            return false;
        }
        // Only the file-name part of Name is kept, and FileInfo.Create replaces any existing file
        // with that name.
        string name = Path.GetFileName(mParam.Name);
        string filePath = BelraVexRoot.PersistentDataPath + "//" + name;
        Stream fs = new FileInfo(filePath).Create();
        fs.Write(bytes, 0, bytes.Length);
        fs.Close();
        fs.Dispose();
        UELogMan.LogMsg("save bundle: " + name, LoggerFile.LF_DEFAULT);
        return true;
    }

    public void Update()
    {
        if (mLoad == null || State == LoadState.Done)
        {
            return;
        }

        if (mLoad.isDone)
        {
            // Elapsed real seconds since BeginLoad: started at 10.0 and done at 12.5 gives 2.5,
            // which CallBack's log reports.
            mParam.LoadTime = Time.realtimeSinceStartup - LoadTime;
            State = LoadState.Done;
            if (mParam.SaveBundle)
            {
                if (SaveAssetBundle())
                    mParam.CallBack(this);
            }
            else
                mParam.CallBack(this);
        }
        else
        {
            mBeginLoadTime += Time.deltaTime;
            if (mBeginLoadTime >= MaxLoadTime)
            {
                mParam.CallBack(this);
                State = LoadState.Dead;
                UELogMan.LogError("dead link: " + mParam.Name, LoggerFile.LF_DEFAULT);
            }
        }
    }

    /// <summary>
    /// Disposing aborts a request that is still running, and the callbacks are dropped without
    /// being called.
    /// </summary>
    public void Release()
    {
        if (mLoad != null)
        {
            mLoad.Dispose();
            mLoad = null;
        }
        State = LoadState.None;
        mParam.ReleaseReferenceLoading();
    }
}
}
