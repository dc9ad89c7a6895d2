/*
 * Keeps a per-name cache of loaded UEEffect instances so that an effect that has been handed back
 * can be given out again instead of reloaded. LoadEffect first reuses an idle cached item, then an
 * item waiting in the release queue, and only then loads a new effect. CacheEffect takes an effect
 * back by its use mask and marks it idle. CachedCount is held against MaxCachCount: when it is
 * full, the manager accessed longest ago gives up one releasable item to mReleaseLst, and effects
 * loaded while the cache is still full are kept in mEffectLst outside the cache. Update must be
 * called each frame, both to tick cached effects and to destroy queued items one at a time.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BelraVex
{
    public class UEEffectMan
    {
        /// <summary>
        /// Default cap that the constructor assigns to MaxCachCount.
        /// </summary>
        public const int NORMAL_MAX_EFFECT_CACHE_COUNT = 120;	// 缓存的最大数量
        public const int SLOW_MAX_EFFECT_CACHE_COUNT = 80;	// 缓存的最大数量
        public const int MAX_SINGLE_CACHED_COUNT = 1;	// 缓存的最大数量

        /// <summary>
        /// Managers keyed by effect name. mCachedItemLst holds the same managers so they can be
        /// sorted by access time, so both collections must be changed together.
        /// </summary>
        protected Dictionary<string, UECachedItemMan> mItemMan = new Dictionary<string, UECachedItemMan>();
        protected List<UECachedItemMan> mCachedItemLst = new List<UECachedItemMan>();
        /// <summary>
        /// Items evicted from the cache but not yet destroyed. New items are appended at the end
        /// and DestroyCachedItem destroys them from the front, unless LoadFromReleaseCache revives
        /// one by name first.
        /// </summary>
        protected List<UECachedItem> mReleaseLst = new List<UECachedItem>();
        /// <summary>
        /// Effects handed out while the cache was full. They carry a use mask but are not counted
        /// in CachedCount, and DelEffect destroys them when they are returned.
        /// </summary>
        protected List<UEEffect> mEffectLst = new List<UEEffect>();
        public UEEffectMan()
        {
            MaxCachCount = NORMAL_MAX_EFFECT_CACHE_COUNT;
            ReleaseDelayTime = 0.2f;
            PoolManObj = UEGameObjectUtil.NewGameObject("EffectPool");
            if (Application.isPlaying)
            {
                // Keeps the pool object alive across scene loads; Unity only accepts
                // DontDestroyOnLoad in play mode, so the call is skipped otherwise.
                Object.DontDestroyOnLoad(PoolManObj);
            }
        }
        public GameObject PoolManObj { get; set; }
        public int MaxCachCount { get; set; } // 最大缓存数量
        /// <summary>
        /// Counts items held by the managers: it is incremented when an item is added, decremented
        /// on eviction, and recomputed by OnLeaveScene and CleaningUpMemory. Effects in mEffectLst
        /// and mReleaseLst are not counted.
        /// </summary>
        public int CachedCount { get; set; } // 当前正在使用的数量
        public float ReleaseDelayTime { get; set; }
        /// <summary>
        /// Real-time stamp of the last queued destroy; zero means DestroyCachedItem has not yet
        /// started its timer.
        /// </summary>
        float mDestroyTime;//释放时间

        public void PreCacheEffect(string name, LOADPRIORITY priority = LOADPRIORITY.NORMAL, ASSET_STAY_TYPE staytype = ASSET_STAY_TYPE.USE_LIFE)
        {
            if (string.IsNullOrEmpty(name))
            {
                return;
            }
            // IsEffectCached also raises the first item's access counter through GetData.
            if (IsEffectCached(name))
            {
                // 已经缓存避免重复预加载
                return;
            }
            UEEffect res = LoadEffect(name, EffectLV.NORMAL, priority, staytype);
            if (null == res)
            {
                return;
            }
            // Loading the effect and returning it at once leaves one hidden idle copy, which the
            // next LoadEffect for this name picks up through TouchItemData. If the cache was full,
            // the effect went to mEffectLst instead, and CacheEffect then destroys it.
            res.Visible = false;
            CacheEffect(name, res.UseMask);
        }
        /// <summary>
        /// Returns an effect for name, or null if it cannot be loaded, trying in order an idle
        /// cached copy, a copy waiting in the release queue, and then a fresh load. Every returned
        /// effect gets a new use mask, which the caller passes to CacheEffect to give it back. Only
        /// the idle-copy path applies staytype, and priority is set only on a fresh load.
        /// </summary>
        public UEEffect LoadEffect(string name, EffectLV lv = EffectLV.NORMAL, LOADPRIORITY priority = LOADPRIORITY.NORMAL, ASSET_STAY_TYPE staytype = ASSET_STAY_TYPE.USE_LIFE)
        {
            if (string.IsNullOrEmpty(name))
                return null;
            UEEffect res = null;
            // 读取缓存是否存在
            UECachedItemMan man = GetCachedItemMan(name);
            if (null != man)
            {
                // An idle item is re-keyed under a new use mask and marked in use; CachedCount
                // does not change because the item is already counted.
                res = man.TouchItemData();
                if (null != res)
                {
                    res.SetStayType(staytype);
                    res.EffectLv = lv;
                    res.Begin();
                    return res;
                }
            }

            // Evicts one item to the release queue first so the new effect can take its slot.
            // Eviction can fail when no item is releasable, for example when all are in use or
            // GAME_LIFE.
            if(CachedCount >= MaxCachCount)
            {//真正加载资源前必须先判断一次
                RemoveUnUsedItem();
            }

            // 读取缓存待释放是否存在
            res = LoadFromReleaseCache(name, lv, man);
            if (null != res)
            {
                return res;
            }
            //新的数据
            res = new UEEffect(name);
            res.EffectLv = lv;
            res.Priority = priority;
            res.StayType = staytype;
            // A failed load has still created a UEEffect, so it is destroyed before null is
            // returned.
            if (!res.Load())
            {
                res.Destroy();
                return null;
            }
            // Still full after the eviction attempt: the effect is tracked only in mEffectLst and
            // will be destroyed, not cached, when it is returned.
            if (CachedCount >= MaxCachCount)
            {
                AddEffect(res);
                return res;
            }
            if (null == man)
            {
                man = new UECachedItemMan(name);
                mItemMan.Add(name, man);
                mCachedItemLst.Add(man);
            }
            man.AddItem(name, res);
            ++CachedCount;
            // 清除空项
            if (CachedCount >= MaxCachCount)
            {
                // With the default cap of 120, reaching 120 cached items triggers removal of
                // managers whose items have all been evicted.
                RemoveEmptyCache();
            }
            return res;
        }
        /// <summary>
        /// Reports whether the name's manager holds at least one item with live data, whether in
        /// use or not; only the first list entry is checked.
        /// </summary>
        private bool IsEffectCached(string name)
        {
            UECachedItemMan man = GetCachedItemMan(name);
            if (null != man)
            {
                UEEffect effect = man.GetItemData();
                if (null != effect)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Revives a queued item for name. Its effect is begun again and, if there is room, put
        /// back into the manager (created if needed) with a new use mask; otherwise it becomes an
        /// overflow effect in mEffectLst. An item whose effect is already gone has still been taken
        /// off the queue, and null makes LoadEffect do a fresh load.
        /// </summary>
        private UEEffect LoadFromReleaseCache(string name, EffectLV lv, UECachedItemMan man)
        {
            UEEffect res = null;

            var citem = GetReleaseItem(name);
            if (null == citem) return res;

            res = citem.GetData();
            if (null == res)
            {
                return res;
            }
            res.EffectLv = lv;
            res.Begin();
            if (CachedCount < MaxCachCount)
            {
                if (null == man)
                {
                    man = new UECachedItemMan(name);
                    mItemMan.Add(name, man);
                    mCachedItemLst.Add(man);
                }
                man.AddItem(citem);
                ++CachedCount;
            }
            else
            {
                AddEffect(res);
            }

            return res;
        }

        /// <summary>
        /// Takes back an effect handed out by LoadEffect. If the mask belongs to an in-use cached
        /// item, its effect is reset under the pool object and the item becomes idle for reuse.
        /// Otherwise the mask is looked up among the overflow effects in mEffectLst and that effect
        /// is destroyed.
        /// </summary>
        public void CacheEffect(string name, long usemask)
        {
            bool reassmble = false;
            //读取缓存是否存在
            UECachedItemMan man = GetCachedItemMan(name);
            if (null != man)
            {
                var item = man.GetCachedItem(usemask);
                if (null != item && item.InUse)
                {
                    var data = item.GetData();
                    if (null != data)
                    {
                        // Unity's object test treats a destroyed GameObject as false, so in that
                        // case the effect is reset with no parent. The pool object read here is
                        // the one on BelraVexRoot.EffectMan.
                        var parent = !BelraVexRoot.EffectMan.PoolManObj ? null : BelraVexRoot.EffectMan.PoolManObj.transform;
                        data.Reset(parent);
                    }

                    item.InUse = false;
                    reassmble = true;
                }
            }

            if(!reassmble)
            {
                DelEffect(usemask);
            }
        }
        /// <summary>
        /// 用于切换场景剔除不必要的
        /// </summary>
        public void OnLeaveScene()
        {
            //用于LoadScene前释放动态数据
            int count = 0;
            // Each manager destroys releasable items, keeps at least one item per name and returns
            // how many it kept, and the sum becomes the new CachedCount. Overflow and queued
            // effects are left alone here.
            for (int i = 0; i < mCachedItemLst.Count; ++i)
            {
                count += mCachedItemLst[i].OnLeaveScene();
            }
            CachedCount = count;
        }
        /// <summary>
        /// Destroys all overflow and queued effects at once, then lets each manager drop idle
        /// items: every idle item when CleanAll is true, otherwise all but GAME_LIFE ones. In-use
        /// items always survive and CachedCount becomes the number kept. Managers left empty stay
        /// registered.
        /// </summary>
        public void CleaningUpMemory(bool CleanAll = false)
        {
            for (int i = 0; i < mEffectLst.Count; ++i)
            {
                mEffectLst[i].Destroy();
            }
            mEffectLst.Clear();
            for (int i = 0; i < mReleaseLst.Count; ++i)
            {
                var data = mReleaseLst[i].GetData();
                if (null != data)
                {
                    data.Destroy();
                }
            }
            mReleaseLst.Clear();
            int count = 0;
            for (int i = 0; i < mCachedItemLst.Count; ++i)
            {
                count += mCachedItemLst[i].CleaningUpMemory(CleanAll);
            }
            CachedCount = count;
        }

        /// <summary>
        /// Release destroys every effect, including those in use, before the pool GameObject itself
        /// is destroyed.
        /// </summary>
        public void Destroy()
        {
            Release();

            if (null != PoolManObj)
            {
                if(BelraVexRoot.IsEditor)
                {
                    UEGameObjectUtil.Destroy(PoolManObj, false);
                }
                else
                {
                    UEGameObjectUtil.Destroy(PoolManObj, false);
                }
            }
            PoolManObj = null;
        }
        /// <summary>
        /// Destroys every effect this manager knows of, in use or not, and forgets all managers.
        /// The pool object is kept, so the manager can be used again afterwards.
        /// </summary>
        public void Release()
        {
            CachedCount = 0;
            int i = 0;
            for (i = 0; i < mEffectLst.Count; ++i)
            {
                mEffectLst[i].Destroy();
            }
            mEffectLst.Clear();
            for (i = 0; i < mReleaseLst.Count; ++i)
            {
                var data = mReleaseLst[i].GetData();
                if (null != data)
                {
                    data.Destroy();
                }
            }
            mReleaseLst.Clear();
            // The list can be cleared first because mItemMan holds the same managers and is walked
            // below.
            mCachedItemLst.Clear();

            var enumerator = mItemMan.GetEnumerator();
            while(enumerator.MoveNext())
            {
                Dictionary<long, UECachedItem> dic = enumerator.Current.Value.CachedItemMap;
                var itera = dic.GetEnumerator();
                while(itera.MoveNext())
                {
                    var data = itera.Current.Value.GetData();
                    if (null != data)
                    {
                        data.Destroy();
                    }
                }
                dic.Clear();
            }
            mItemMan.Clear();
        }

        /// <summary>
        /// Must run once per frame: it ticks every cached effect, then destroys at most one queued
        /// item.
        /// </summary>
        public void Update()
        {
            var enumerator = mItemMan.GetEnumerator();
            while(enumerator.MoveNext())
            {
                enumerator.Current.Value.Update();
            }

            DestroyCachedItem();
        }
        /// <summary>
        /// Takes object, and anything that is not a UEEffect is ignored. A new use mask is assigned
        /// even when the effect is already listed.
        /// </summary>
        public void AddEffect(object res)
        {
            var effect = res as UEEffect;
            if (null == effect)
            {
                return;
            }
            effect.AddUseMask();
            if (!mEffectLst.Contains(effect))
            {
                mEffectLst.Add(effect);
            }
        }
        /// <summary>
        /// Destroys and removes the first overflow effect, searching from the end, whose use mask
        /// matches. It returns false and does nothing if none matches.
        /// </summary>
        public bool DelEffect(long usemask)
        {
            for (int i = mEffectLst.Count - 1; i >= 0; --i)
            {
                if (mEffectLst[i].UseMask == usemask)
                {
                    mEffectLst[i].Destroy();
                    mEffectLst.RemoveAt(i);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 直接删除缓存中最未使用的资源
        /// </summary>
        public bool RemoveUnUsedItem()
        {
            if (0 == mCachedItemLst.Count) return false;

            // Managers are sorted by AccessTime ascending, so the one touched longest ago gives up
            // an item first; managers never touched have AccessTime 0 and sort first.
            mCachedItemLst.Sort(UECachedItemMan.SortByTime);
            UECachedItem item = null;
            for (int i = 0; i < mCachedItemLst.Count; ++i)
            {
                // Each manager offers its least-accessed releasable item, and the first item found
                // ends the search.
                item = mCachedItemLst[i].ReleaseItemData();
                if (null != item)
                {
                    break;
                }
            }
            if (null != item)
            {
                --CachedCount;
                // The item's effect is not destroyed here. It is queued so that a later LoadEffect
                // can revive it, or DestroyCachedItem destroys it.
                mReleaseLst.Add(item);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Runs from the end so RemoveAt does not shift entries still to be checked, and removes
        /// each empty manager from both collections.
        /// </summary>
        private void RemoveEmptyCache()
        {
            //移除空的缓存
            for (int i = mCachedItemLst.Count - 1; i >= 0; --i)
            {
                if (0 == mCachedItemLst[i].GetCount())
                {
                    mItemMan.Remove(mCachedItemLst[i].DataName);
                    mCachedItemLst.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Returns and removes the oldest queued item with this name, or returns null.
        /// </summary>
        protected UECachedItem GetReleaseItem(string name)
        {
            UECachedItem item = null;
            for(int i = 0; i < mReleaseLst.Count; ++i)
            {
                if(name == mReleaseLst[i].DataName)
                {
                    item = mReleaseLst[i];
                    mReleaseLst.RemoveAt(i);
                    break;
                }
            }
            return item;
        }

        /// <summary>
        /// Destroys the front queued item at most once per ReleaseDelayTime of real time, and the
        /// first call only starts the timer. For example, with the default 0.2 s, ten queued items
        /// take about two seconds to drain.
        /// </summary>
        protected void DestroyCachedItem()
        {
            if (mDestroyTime == 0)
            {
                mDestroyTime = UnityEngine.Time.realtimeSinceStartup;
            }
            if (UnityEngine.Time.realtimeSinceStartup - mDestroyTime < ReleaseDelayTime)
            {
                return;
            }
            mDestroyTime = Time.realtimeSinceStartup;

            if (0 == mReleaseLst.Count)
            {
                return;
            }
            var effect = mReleaseLst[0].GetData();
            if (null != effect)
            {
                effect.Destroy();
            }
            mReleaseLst.RemoveAt(0);
        }

        /// <summary>
        /// Sums the map sizes of all managers, recomputed on each call, unlike CachedCount.
        /// </summary>
        public int GetCount()
        {
            int total = 0;
            var enumerator = mItemMan.GetEnumerator();
            while(enumerator.MoveNext())
            {
                total += enumerator.Current.Value.GetCount();
            }
            return total;
        }

        protected UECachedItemMan GetCachedItemMan(string name)
        {
            UECachedItemMan man = null;
            mItemMan.TryGetValue(name, out man);
            return man;
        }

        /// <summary>
        /// Writes one line per manager: its index and name, then for each list entry its position,
        /// the effect GUID or "null", and the InUse flag. A null file writes nothing.
        /// </summary>
        internal void SaveItem(UETextFile fs)
        {
            if(null == fs)
            {
                return;
            }
            for(int i = 0; i < mCachedItemLst.Count; ++i)
            {
                string str = "id: " + i.ToString() + "---";
                str += mCachedItemLst[i].DataName;
                for (int j = 0; j < mCachedItemLst[i].CachedLst.Count; ++j)
                {
                    string res = mCachedItemLst[i].CachedLst[j].Effect == null ? "null" : mCachedItemLst[i].CachedLst[j].Effect.GUID.ToString();
                    str += " " + j.ToString() + " : " + 
                        (res) +
                        " inuse: "+ mCachedItemLst[i].CachedLst[j].InUse;
                }
                fs.WriteLine(str);
            }
        }
    }
}
