/*
 * Holds the pooled copies of one named resource in a list and hands them out by status. Push wraps
 * a new object through the parent pool's CreateInfo, and Pop marks the first idle entry BUSY and
 * returns it. ReleaseRes finds an entry by hash code and sets it back to IDLE with a fresh
 * DestroyTime. Update ticks non-busy entries and drops DEL entries whose DestroyTime has run out.
 * OnLeaveScene and DestroyResInfo release idle entries early, and only OnDestroy releases busy
 * ones.
 */
namespace BelraVex
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class UEPoolResMap
    {
        /// <summary>
        /// Shared by every map: OnLeaveScene keeps at most MaxStayCount - 1 idle entries, so a
        /// value of 5 leaves four.
        /// </summary>
        public static int MaxStayCount = 5;//最大的停留数量

        protected UEPool _Parent;
        protected List<UEPoolResInfo> _ListPool = new List<UEPoolResInfo>();
        protected RES_POOL_PRIORITY _Priority = RES_POOL_PRIORITY.LOW;
        /// <summary>
        /// Per-map cap checked by Push; once the list holds this many entries of any status, Push
        /// returns false.
        /// </summary>
        public int MaxInfoCount = 20;//一个物品最多缓存的同时存在的数量

        //! construct
        public UEPoolResMap(string name, UEPool parent)
        {
            Name = name;
            _Parent = parent;
        }

        //! properties
        public string Name
        {
            get;
            set;
        }

        //! properties
        public RES_POOL_PRIORITY Priority
        {
            get { return _Priority; }
            set { _Priority = value; }
        }

        public int Count
        {
            get { return _ListPool.Count; }
        }

        //! public method
        public bool Push(string name, object res)
        {
            // The name is only checked for being non-empty; entries are not keyed by it.
            if(string.IsNullOrEmpty(name) || res == null)
                return false;

            if(Count >= MaxInfoCount)
            {
                return false;
            }

            UEPoolResInfo info = _Parent.CreateInfo(res);
            _ListPool.Add(info);
            return true;
        }

        public object Pop(string name)
        {
            if(string.IsNullOrEmpty(name))
            {
                UELogMan.LogWarning(" Name Is NULL or Empty :pool ");
                return null;
            }

            for(int i = 0; i < _ListPool.Count; i++)
            {
                // Entries whose ResObj is null are skipped even when IDLE, so Pop returns null if
                // every entry is busy or empty.
                if(_ListPool[i].Status == PoolObjStatus.IDLE && _ListPool[i].ResObj != null)
                {
                    _ListPool[i].Status = PoolObjStatus.BUSY;
                    return _ListPool[i].ResObj;
                }
            }

            return null;
        }

        public bool ReleaseRes(string name, long hashcode)
        {
            if(string.IsNullOrEmpty(name))
                return false;

            UEPoolResInfo info = GetResInfo(hashcode);
            if(info != null)
            {
                // A found entry becomes IDLE with DestroyTime reset to MAXLEFTTIME, which restarts
                // its countdown; an unknown hash code returns false.
                info.Status = PoolObjStatus.IDLE;
                info.DestroyTime = UEPoolResInfo.MAXLEFTTIME;
                return true;
            }

            return false;
        }

        public void Update()
        {
            // Walks backwards so RemoveAt does not shift entries that are still to be visited.
            for(int i = _ListPool.Count - 1; i >= 0; i--)
            {
                if(_ListPool[i].Status != PoolObjStatus.BUSY)//busy do not update(optimize cpu)
                    _ListPool[i].Update();

                if(_ListPool[i].DestroyTime <= 0 && _ListPool[i].Status == PoolObjStatus.DEL)
                    _ListPool.RemoveAt(i);
            }
        }

        public void OnDestroy()
        {
            for(int i = 0; i < _ListPool.Count; i++)
                _ListPool[i].Release();

            _ListPool.Clear();
        }

        public void OnLeaveScene()
        {
            int remainCount = 0;
            // Counts idle entries from the end of the list, and from the MaxStayCount-th one on
            // each is released and removed. With MaxStayCount 5 and seven idle entries, the last
            // four stay and the first three go.
            for(int i = _ListPool.Count - 1; i >= 0; i--)
            {
                if(_ListPool[i].Status == PoolObjStatus.BUSY)
                    continue;
                remainCount++;
                if(remainCount >= MaxStayCount)
                {
                    _ListPool[i].Release();
                    _ListPool.RemoveAt(i);
                }
            }
        }

        public void DestroyResInfo(long id)
        {
            for(int i = 0; i < _ListPool.Count; i++)
            {
                if(_ListPool[i].Status == PoolObjStatus.BUSY)
                    continue;

                if (_ListPool[i].HashCode == id)
                {
                    _ListPool[i].Release();
                    _ListPool.RemoveAt(i);
                    // Stops at the first match, which also keeps i from pointing past the removed
                    // entry.
                    break;
                }
            }
        }

        public UEPoolResInfo GetResInfo(long id)
        {
            // Returns the first entry with this hash code whatever its status, or null.
            for(int i = 0; i < _ListPool.Count; i++)
            {
                if (_ListPool[i].HashCode == id)
                {
                    return _ListPool[i];
                }
            }

            return null;
        }


    }
}
