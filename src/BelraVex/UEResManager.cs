/*
 * Tracks cached UEEffect instances, one manager per effect name. UECachedItem wraps one effect
 * with an in-use flag and an access counter and decides whether it may be released.
 * UECachedItemMan holds all items for a name, both in a map keyed by the effect's current use mask
 * and in a list used for sorting and cleanup. Each time an item is handed out again it gets a new
 * use mask and is re-keyed, and every GetData call raises the access counter that later decides
 * which item is released first.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BelraVex
{
    public class UECachedItem
    {
        protected UEEffect mData;
        /// <summary>
        /// Raised by each GetData call and by AddItem, and reset to zero by ReleaseAccess;
        /// SortByNum orders items by it.
        /// </summary>
        protected int mLastAccess;

        public UECachedItem()
        {
        }
        public string DataName { get; set; }
        public bool InUse { get; set; }
        public int LastAccess
        {
            get { return mLastAccess; }
            set { mLastAccess = value; }
        }
        public UEEffect Effect
        {
            get { return mData; }
        }
        public void ReleaseAccess()
        {
            LastAccess = 0;
        }
        /// <summary>
        /// Anything that is not a UEEffect is stored as null, which the other methods treat as an
        /// item whose data is gone.
        /// </summary>
        public void SetData<T>(T data)
        {
            mData = data as UEEffect;
        }

        public UEEffect GetData()
        {
            if (null == mData)
            {
                return null;
            }
            ++mLastAccess;
            return mData;
        }

        /// <summary>
        /// Returns -1 when the effect is gone.
        /// </summary>
        internal long GetUseMask()
        {
            if (null == mData)
            {
                return -1;
            }
            return mData.UseMask;
        }
        internal long AddUseMask()
        {
            if (null == mData)
            {
                return -1;
            }
            return mData.AddUseMask();
        }

        /// <summary>
        /// An item with no effect may always be removed, while an in-use item or a GAME_LIFE effect
        /// never is.
        /// </summary>
        internal bool CanRelease()
        {
            if (null == mData)
            {//可能已經释放需要去掉空列表
                return true;
            }
            if (InUse)
            {
                return false;
            }
            if (ASSET_STAY_TYPE.GAME_LIFE == mData.StayType)
            {
                return false;
            }
            return true;
        }

        internal bool IsGameStay()
        {
            if (null == mData)
            {//可能已經释放需要去掉空列表
                return false;
            }
            return ASSET_STAY_TYPE.GAME_LIFE == mData.StayType;
        }

        /// <summary>
        /// 场景切换释放
        /// </summary>
        /// <returns>InUse为true则返回false</returns>
        public bool OnLeaveScene()
        {
            // Destroys the effect of an idle item whose stay type allows it. The item itself stays
            // with its owner, holding no data.
            if (InUse)
            {
                return false;
            }
            if (mData != null && CanReleaseInLoading(mData.StayType))
            {
                ReleaseItem();
                return true;
            }
            return false;
        }
        /// <summary>
        /// 无条件释放
        /// </summary>
        internal void ReleaseItem()
        {
            // Clears InUse and the access counter before destroying, so the item reads as empty
            // and releasable afterwards.
            if (mData != null)
            {
                InUse = false;
                ReleaseAccess();
                mData.Destroy();
                mData = null;
            }
        }
        /// <summary>
        /// 释放条件
        /// </summary>
        private bool CanReleaseInLoading(ASSET_STAY_TYPE staytype)
        {
            // GAME_LIFE is excluded first; then the enum's underlying values are compared, so
            // every stay type ordered at or below SCENE_STATIC may be released during loading.
            if (ASSET_STAY_TYPE.GAME_LIFE == staytype)
            {
                return false;
            }
            else if (ASSET_STAY_TYPE.SCENE_STATIC >= staytype)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 最后访问次数的排序
        /// </summary>
        public static int SortByNum(UECachedItem left, UECachedItem right)
        {
            // Ascending order, so the least-accessed item comes first after sorting.
            if (left.LastAccess < right.LastAccess)
            {
                return -1;
            }
            else if (left.LastAccess == right.LastAccess)
            {
                return 0;
            }
            return 1;
        }
    }

    public class UECachedItemMan
    {
        /// <summary>
        /// Keys are the effects' use masks; mCachedLst holds the same items in insertion order
        /// until it is sorted by access count.
        /// </summary>
        protected Dictionary<long, UECachedItem> mCachedItemMap = new Dictionary<long, UECachedItem>();
        protected List<UECachedItem> mCachedLst = new List<UECachedItem>();
        public UECachedItemMan(string name)
        {
            DataName = name;
        }

        /// <summary>
        /// Real-time stamp of the last add or hand-out, used by SortByTime; it stays 0 until then.
        /// </summary>
        public float AccessTime { get; set; }
        public Dictionary<long, UECachedItem> CachedItemMap { get { return mCachedItemMap; } }
        public string DataName { get; set; }
        public List<UECachedItem> CachedLst { get { return mCachedLst; } }

        public int GetCount()
        {
            return mCachedItemMap.Count;
        }

        public void PreCacheItem()
        {
        }

        /// <summary>
        /// Re-adds a queued item: it is marked in use, given a new use mask and keyed by that mask.
        /// Dictionary.Add throws if that mask is already a key.
        /// </summary>
        public void AddItem(UECachedItem item)
        {
            SetSceneStayIfHasGameStay(item);
            item.InUse = true;
            item.LastAccess += 1;
            long usemask = item.AddUseMask();
            mCachedItemMap.Add(usemask, item);
            mCachedLst.Add(item);
            AccessTime = Time.realtimeSinceStartup;
        }
        /// <summary>
        /// Wraps new data in an item and adds it the same way as a queued item, under the new use
        /// mask.
        /// </summary>
        public void AddItem<T>(string name, T itemdata)
        {//添加缓存数据
            UECachedItem item = new UECachedItem();
            item.SetData<T>(itemdata);
            item.DataName = name;
            SetSceneStayIfHasGameStay(item);
            item.InUse = true;
            item.LastAccess += 1;
            long usemask = item.AddUseMask();
            mCachedItemMap.Add(usemask, item);
            mCachedLst.Add(item);
            AccessTime = Time.realtimeSinceStartup;
        }
        /// <summary>
        /// 获取缓存的特效
        /// </summary>
        public UEEffect GetItemData()
        {
            // Returns the first list entry's effect, whether in use or not, and raises its access
            // counter; returns null when the list is empty.
            if (0 == mCachedLst.Count) return null;
            return mCachedLst[0].GetData();
        }

        /// <summary>
        /// Hands out the first idle item in map order. It must be removed under its old mask before
        /// AddUseMask changes the mask, then added back under the new one, or the map would keep
        /// the old key.
        /// </summary>
        public UEEffect TouchItemData()
        {
            UECachedItem item = null;
            var enumerator = mCachedItemMap.GetEnumerator();
            while(enumerator.MoveNext())
            {
                if(!enumerator.Current.Value.InUse)
                {
                    item = enumerator.Current.Value;
                    break;
                }
            }
            if (null != item)
            {
                mCachedItemMap.Remove(item.GetUseMask());
                item.InUse = true;
                long usemask = item.AddUseMask();
                AccessTime = Time.realtimeSinceStartup;
                mCachedItemMap.Add(usemask, item);
                return item.GetData();
            }
            return null;
        }
        /// <summary>
        /// 释放占用最小的缓存内存
        /// </summary>
        /// <returns>释放的缓存项</returns>
        public UECachedItem ReleaseItemData()
        {
            // Picks the least-accessed item that CanRelease allows, removes it from the list and
            // the map, and resets its counter. Its effect is left alive for the caller to queue,
            // and null is returned when nothing can be released.
            if (0 == mCachedLst.Count) return null;
            mCachedLst.Sort(UECachedItem.SortByNum);

            UECachedItem item = null;
            for (int i = 0; i < mCachedLst.Count; ++i)
            {// 查找UnUsed最少的
                if (mCachedLst[i].CanRelease())
                {
                    item = mCachedLst[i];
                    mCachedLst.RemoveAt(i);
                    break;
                }
            }
            if (null != item)
            {
                item.ReleaseAccess();

                // The mask is read after ReleaseAccess, which only resets the counter, so the
                // matching key is removed.
                mCachedItemMap.Remove(item.GetUseMask());
            }
            return item;
        }

        /// <summary>
        /// 离开场景剔除
        /// </summary>
        /// <returns> 保留的数量 </returns>
        public int OnLeaveScene()
        {
            // Walks from the end. Items whose effect was destroyed by their own OnLeaveScene stay
            // in the list and map with no data and are not counted. Of the rest, the first one
            // reached is always kept, and later ones are destroyed and removed if CanRelease
            // allows. For example, three idle items whose stay type is above SCENE_STATIC and not
            // GAME_LIFE leave one kept and a return value of 1.
            int count = 0;
            if (0 == mCachedLst.Count) return count;
            int leftcount = 0;
            long usemask = -1;
            for (int i = mCachedLst.Count - 1; i >= 0; --i)
            {
                if (mCachedLst[i].OnLeaveScene())
                {
                    continue;
                }
                if (leftcount >= 1 && mCachedLst[i].CanRelease())
                {//场景切换释放资源需要保留一个
                    usemask = mCachedLst[i].GetUseMask();
                    mCachedLst[i].ReleaseItem();

                    mCachedItemMap.Remove(usemask);
                    mCachedLst.RemoveAt(i);
                }
                else
                {//保留数据
                    ++leftcount;
                    ++count;
                }
            }

            return count;
        }
        /// <summary>
        /// In-use items are kept and counted. Idle items are destroyed and removed when CleanAll is
        /// set; otherwise the same happens to all but GAME_LIFE items, which are kept and counted.
        /// The loop runs backwards so RemoveAt does not skip entries.
        /// </summary>
        public int CleaningUpMemory(bool CleanAll = false)
        {
            int count = 0;
            for (int i = mCachedLst.Count - 1; i >= 0; --i)
            {
                if (mCachedLst[i].InUse)
                {
                    ++count;
                }
                else
                {
                    if (CleanAll)
                    {
                        long usemask = mCachedLst[i].GetUseMask();
                        mCachedLst[i].ReleaseItem();
                        mCachedItemMap.Remove(usemask);
                        mCachedLst.RemoveAt(i);
                    }
                    else if (mCachedLst[i].CanRelease())
                    {
                        long usemask = mCachedLst[i].GetUseMask();
                        mCachedLst[i].ReleaseItem();
                        mCachedItemMap.Remove(usemask);
                        mCachedLst.RemoveAt(i);
                    }
                    else
                    {
                        ++count;
                    }
                }
            }
            return count;
        }

        public UECachedItem GetCachedItem(long usemask)
        {
            UECachedItem item = null;
            mCachedItemMap.TryGetValue(usemask, out item);
            return item;
        }

        /// <summary>
        /// 定制任何缓存相关的内容
        /// </summary>
        public void Update()
        {
            // Ticks each item's effect; because this goes through GetData, every call also raises
            // each item's access counter by one.
            var enumerator = mCachedItemMap.GetEnumerator();
            while(enumerator.MoveNext())
            {
                UEEffect data = enumerator.Current.Value.GetData();
                if (data != null)
                {
                    data.Update();
                }
            }
        }
        /// <summary>
        /// 如果有缓存则为SCENE类型
        /// </summary>
        private void SetSceneStayIfHasGameStay(UECachedItem item)
        {
            // A GAME_LIFE item joining a name that already has a GAME_LIFE item is lowered to
            // SCENE_LIEF, so this path does not add a second game-lifetime copy.
            if(null == item || null == item.Effect)
            {
                return;
            }
            //如果有缓存则为SCENE类型
            if(ASSET_STAY_TYPE.GAME_LIFE == item.Effect.StayType && HasCachedItemInGameStay())
            {
                item.Effect.StayType = ASSET_STAY_TYPE.SCENE_LIEF;
            }
        }
        private bool HasCachedItemInGameStay()
        {
            for(int i = 0; i < mCachedLst.Count; ++i)
            {
                if(mCachedLst[i].IsGameStay())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 上次访问时间的排序
        /// </summary>
        public static int SortByTime(UECachedItemMan left, UECachedItemMan right)
        {
            // Ascending AccessTime, so the manager used longest ago sorts first.
            if (left.AccessTime < right.AccessTime)
            {
                return -1;
            }
            else if (left.AccessTime == right.AccessTime)
            {
                return 0;
            }
            return 1;
        }
    }
}
