/*
 * Tracks one loaded asset with a reference count, a stay type and the callbacks waiting for it,
 * and decides when the asset may be freed. SetAsset parses objects named .mod or .att into model
 * or attack-action data and keeps any other object unchanged. GetAsset and CallBack take
 * references and ReleaseAssetReference gives them back. The moment the count reaches zero is
 * recorded, so CanRelease can wait out a delay before Release or ReleaseAsset drop the asset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BelraVex
{

public class UEAsset
{
    /// <summary>
    /// Seconds of scaled Time.time that an unreferenced asset must stay unused before an unforced
    /// CanRelease allows it.
    /// </summary>
    public const int AssetReleaseDelayTime = 180;

    private int mReference;

    private object mAsset;

    /// <summary>
    /// Time.time when the count last fell to zero, or -1 while referenced. It starts at 0, so an
    /// asset that is never referenced counts as freed at game start.
    /// </summary>
    private float FreeTime;

    private UEBundle mBundle;

    private List<Action<string, object>> mLstCallback = new List<Action<string, object>>();

    internal UEAsset(string name, UEBundle bundle)
    {
        AssetName = name;
        mBundle = bundle;
        LoadTime = Time.realtimeSinceStartup;
    }

    internal UEAsset(string name, UnityEngine.Object obj)
    {
        AssetName = name;
        SetAsset(obj);
    }

    internal float LoadTime { get; set; }

    internal string AssetName { get; set; }

    internal object Asset
    {
        get
        {
            return mAsset;
        }
    }

    internal int Reference
    {
        get
        {
            return mReference;
        }
        set
        {
            mReference = value;
            SetTime();
        }
    }

    internal ASSET_STAY_TYPE AssetStayType { get; private set; }

    /// <summary>
    /// On a failed parse the asset is cleared and false is returned, so Asset is null rather than
    /// the raw object.
    /// </summary>
    internal bool SetAsset(UnityEngine.Object obj)
    {
        if (AssetName.EndsWith(".mod"))
        {
            UEModel model = new UEModel();
            if (!model.LoadDataFromBytes(AssetName, obj))
            {
                mAsset = null;
                return false;
            }
            mAsset = model;
        }
        else if (AssetName.EndsWith(".att"))
        {
            UEAttackActionParam param = new UEAttackActionParam();
            UEAttackAction attackAction = new UEAttackAction(param);
            bool flag = attackAction.LoadDataFromBytes(AssetName, obj);

            if (!flag)
            {
                mAsset = null;
                return false;
            }

            mAsset = attackAction;
        }
        else
        {
            mAsset = obj;
        }
        return true;
    }

    internal string GetBundleName()
    {
        if (mBundle != null)
        {
            return mBundle.BundleName;
        }
        return string.Empty;
    }

    /// <summary>
    /// Only a larger enum value replaces the current one, so the stay type is never lowered.
    /// </summary>
    internal void SetStayType(ASSET_STAY_TYPE type)
    {
        if (type > AssetStayType)
        {
            AssetStayType = type;
        }
    }

    internal void AddCallBack(Action<string, object> callback)
    {
        if (callback == null)
        {
            return;
        }
        if (!mLstCallback.Contains(callback))
        {
            mLstCallback.Add(callback);
        }
    }

    internal void DelCallBack(Action<string, object> callback)
    {
        if (callback == null)
        {
            return;
        }

        mLstCallback.Remove(callback);
    }

    /// <summary>
    /// The count is read once, so only callbacks registered before the call run; the Clear also
    /// removes any added while they run.
    /// </summary>
    internal void CallBack()
    {
        int len = mLstCallback.Count;
        for (int i = 0; i < len; ++i)
        {
            // Each delivered callback counts as one reference, taken before the call so that the
            // callback may give it back, and the list is cleared so none fires twice.
            mReference++;
            mLstCallback[i](AssetName, mAsset);
        }
        mLstCallback.Clear();
    }

    internal object GetAsset(bool hasSet = false)
    {
        if (!hasSet)
            mReference++;
        return mAsset;
    }

    /// <summary>
    /// SetTime runs even when the count was already zero, so each extra release restarts the delay.
    /// Released at Time.time 100 and again at 150, the asset becomes releasable at 330 instead of
    /// 280.
    /// </summary>
    internal void ReleaseAssetReference()
    {
        if (AssetStayType == ASSET_STAY_TYPE.GAME_LIFE)
        {
            return;
        }

        if (mReference > 0)
        {
            mReference--;
        }
        SetTime();
    }

    private void SetTime()
    {
        if (mReference <= 0)
        {
            FreeTime = Time.time;
        }
        else
        {
            FreeTime = -1f;
        }
    }

    /// <summary>
    /// GAME_LIFE is kept at every level, and NORMAL also keeps GAME_LIEF_HIGH_PERFORMANCE. After
    /// that, a forced check allows SCENE_LIEF even while referenced, and an unforced check needs
    /// the delay: freed at 100, it gives false at 250 and true at 280.
    /// </summary>
    internal bool CanRelease(bool force, RESOURCE_LOADING_LEVEL level)
    {
        if (level == RESOURCE_LOADING_LEVEL.SLOW)
        {
            if (AssetStayType == ASSET_STAY_TYPE.GAME_LIFE)
            {
                return false;
            }
        }
        else if (level == RESOURCE_LOADING_LEVEL.NORMAL)
        {
            if (AssetStayType == ASSET_STAY_TYPE.GAME_LIFE || AssetStayType == ASSET_STAY_TYPE.GAME_LIEF_HIGH_PERFORMANCE)
            {
                return false;
            }
        }
        else if (AssetStayType == ASSET_STAY_TYPE.GAME_LIFE)
        {
            return false;
        }


        if (force)
        {
            if (AssetStayType == ASSET_STAY_TYPE.SCENE_LIEF)
            {
                return true;
            }
            return mReference <= 0;
        }
        return mReference <= 0 && (Time.time - FreeTime >= AssetReleaseDelayTime);
    }

    /// <summary>
    /// Unlike ReleaseAsset, this also drops the bundle link, so GetBundleName returns empty, and it
    /// discards pending callbacks without calling them.
    /// </summary>
    internal void Release()
    {
        mBundle = null;
        mAsset = null;
        mLstCallback.Clear();
        mReference = 0;
    }

    internal void ReleaseRequest()
    {
    }

    internal void ReleaseAsset()
    {
        mAsset = null;
        mReference = 0;
    }

    internal static void UnLoadUnUsedAssets()
    {
        Resources.UnloadUnusedAssets();
    }
}

public class AssetCallBack
{
    public string AssetName;

    public Action<string, object> Callback;
    public Action SceneCallBack;

    public LOAD_ASYNC AsyncType;

    public LOADPRIORITY Priority = LOADPRIORITY.NORMAL;

    public ASSET_STAY_TYPE StayType;

    public void ReleaseCallBack(Action<string, object> callback)
    {
        if (callback == null)
        {
            return;
        }
        Callback -= callback;
    }
}
}
