/*
 * Holds groups of precache entries keyed by GAME_PRECACHE_DEFINE values and exposes them through a
 * static front, UEPreCacheMan. UEGamePreCacheMan.PreCache starts caching every entry of one group.
 * Release resets every group except BEGIN_LOGIN, and IsMonsterInLst searches only that login
 * group. UEPreCacheMan lazily creates one shared UEGamePreCacheMan and lets calls through only
 * when UEScnPreCacheMan.NeedCache and BelraVexRoot.LoadFromBundle are both true. DicCacheInfo is
 * never created here, so a caller must assign it before PreCache or Release.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BelraVex;

public class UEGamePreCacheMan
{
    public Action OnPreCached { get; set; }

    public Dictionary<int, PreCacheInfo> DicCacheInfo { get; set; }

    private int Count { get; set; }

    /// <summary>
    /// Searches only the BEGIN_LOGIN group. It returns false when the dictionary is unset, when
    /// that group is absent, or when no entry claims tid. With three entries where the second
    /// matches, it stops after checking two and returns true.
    /// </summary>
    public bool IsMonsterInLst(int tid)
    {
        if (DicCacheInfo == null)
        {
            return false;
        }
        PreCacheInfo cacheCfg = null;
        if (DicCacheInfo.TryGetValue((int)GAME_PRECACHE_DEFINE.BEGIN_LOGIN, out cacheCfg))
        {
            for (int i = 0;i<cacheCfg.LstCache.Count;i++)
            {
                if (cacheCfg.LstCache[i].IsMonsterInLst(tid))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Empties the dictionary in place and keeps the reference, so after Reset a PreCache call
    /// finds no group and does nothing.
    /// </summary>
    public void Reset()
    {
        if (DicCacheInfo != null)
        {
            DicCacheInfo.Clear();
        }
        Count = 0;
    }

    /// <summary>
    /// Begins caching each entry of the matching group in list order; a define with no group does
    /// nothing.
    /// </summary>
    public void PreCache(GAME_PRECACHE_DEFINE define)
    {
        Count = 0;

        PreCacheInfo cacheCfg = null;
        if (DicCacheInfo.TryGetValue((int)define, out cacheCfg))
        {
            for (int i = 0; i < cacheCfg.LstCache.Count; i++)
            {
                cacheCfg.LstCache[i].BeginCache();
            }
        }
    }

    /// <summary>
    /// Skips the BEGIN_LOGIN group so the login-time entries, which IsMonsterInLst searches,
    /// survive a release while every other group's entries are reset.
    /// </summary>
    public void Release()
    {
        var enum1 = DicCacheInfo.GetEnumerator();
        while (enum1.MoveNext())
        {
            var keypair = enum1.Current;
            if (keypair.Key == (int)GAME_PRECACHE_DEFINE.BEGIN_LOGIN)
            {
                continue;
            }
            PreCacheInfo info = enum1.Current.Value;
            for (int i = 0; i < info.LstCache.Count; i++)
            {
                info.LstCache[i].Reset();
            }
        }
    }
}

public class UEPreCacheMan
{
    private static UEGamePreCacheMan mGamePreCacheMan = null;

    public UEPreCacheMan()
    {

    }
    
    /// <summary>
    /// Creates the shared instance on first access; every static method below works through this
    /// one object.
    /// </summary>
    public static UEGamePreCacheMan GamePreCacheMan
    {
        get
        {
            if (mGamePreCacheMan == null)
            {
                mGamePreCacheMan = new UEGamePreCacheMan();
            }
            return mGamePreCacheMan;
        }
    }

    /// <summary>
    /// 预先加载主角特效(替身)
    /// </summary>
    public static void PreLoadHostPlayerEffect()
    {
        // The same gate guards PreCacheInGame and IsSpecialMonster, so precaching is inert unless
        // scene precache is on and assets load from bundles.
        if (!UEScnPreCacheMan.NeedCache || !BelraVexRoot.LoadFromBundle)
        {
            return;
        }

        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
        if (hostPlayer == null)
        {
            UELogMan.LogError("preload host player effect error : hostplayer is null!");
            return;
        }

        // The entity must already be loaded, because the preload call below runs on it.
        if (hostPlayer.PlayerEntity == null)
        {
            UELogMan.LogError("preload host player effect error : hostplayer PlayerEntity is not loaded!");
            return;
        }

        // Preloads the actions of the host player's current branch at normal priority, with assets
        // kept for the game's lifetime.
        hostPlayer.PlayerEntity.PreLoadActionByBranch(hostPlayer.Branch, LOADPRIORITY.NORMAL, ASSET_STAY_TYPE.GAME_LIFE);
    }

    /// <summary>
    /// 游戏里某个时刻预读取资源
    /// </summary>
    /// <param name="define"></param>
    public static void PreCacheInGame(GAME_PRECACHE_DEFINE define)
    {
        if (!UEScnPreCacheMan.NeedCache || !BelraVexRoot.LoadFromBundle)
        {
            return;
        }
        GamePreCacheMan.PreCache(define);
    }

    /// <summary>
    /// 是否为特殊怪物
    /// </summary>
    /// <param name="tid"></param>
    /// <returns></returns>
    public static bool IsSpecialMonster(int tid)
    {
        if (!UEScnPreCacheMan.NeedCache || !BelraVexRoot.LoadFromBundle)
        {
            // With the gate off, no monster counts as special.
            return false;
        }
        return GamePreCacheMan.IsMonsterInLst(tid);
    }

    /// <summary>
    /// 释放游戏预加载
    /// </summary>
    public static void ReleaseGamePreCache()
    {
        // Reads the field rather than the property, so releasing never creates a manager that was
        // never used.
        if (mGamePreCacheMan != null)
        {
            mGamePreCacheMan.Release();
        }
    }

}
