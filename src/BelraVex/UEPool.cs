/*
 * Pools reusable resources by name. UEPool keeps one UEPoolResMap per name and caps the total
 * count across all maps, and UEEffectPool adds an overflow list for effects that the pool refuses.
 * UEPoolMan owns the pools and forwards per-frame update, scene leave and destroy calls to each of
 * them. UEPoolResInfo tracks one pooled object's status and the countdown used for freed entries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BelraVex
{
    public class UEEffectPool : UEPool
    {
        /// <summary>
        /// Effects that could not be pushed into the pool; they are destroyed on release, scene
        /// leave or destroy instead of being pooled.
        /// </summary>
        protected List<UEEffect> _EffectLst = new List<UEEffect>();
        public UEEffectPool()
        {
        }

        public override void PreLoad(string name)
        {
            UEEffect effect = GetEffect(name);
            if (null != effect)
            {
                UEPoolResInfo info = GetResInfo(name, effect.ID);
                if (null != info)
                {
                    info.Status = PoolObjStatus.IDLE;
                }
                effect.Visible = false;
                if (!effect.IsLoaded())
                    effect.Load();
            }
        }
        /// <summary>
        /// Returns true for any valid arguments: when the base pool rejects the effect, for example
        /// because the total count reached MaxCount, the effect is kept in the overflow list
        /// instead.
        /// </summary>
        public override bool Push(string name, object res)
        {
            if (string.IsNullOrEmpty(name) || null == res)
            {
                return false;
            }
            if(!base.Push(name, res))
            {//Push到Pool中不成功则放到释放队列
                AddEffect(res);
            }
            return true;
        }
        /// <summary>
        /// Uses the effect's ID as the key instead of the object hash, so ReleaseRes callers must
        /// pass that ID. If res is not a UEEffect, the cast yields null and reading ID throws
        /// NullReferenceException.
        /// </summary>
        public override UEPoolResInfo CreateInfo(object res)
        {
            UEPoolEffectRes info = new UEPoolEffectRes();
            info.ResObj = res;
            info.HashCode = (res as UEEffect).ID;
            info.Status = PoolObjStatus.BUSY;
            return info;
        }
        /// <summary>
        /// Looks in the map for this name first and marks the entry idle. If there is no entry, the
        /// hash is treated as an overflow effect ID and that effect is destroyed.
        /// </summary>
        public override bool ReleaseRes(string name, long hashcode)
        {
            if (string.IsNullOrEmpty(name))
            {
                return false;
            }
            UEPoolResInfo info = GetResInfo(name, hashcode);
            if (null != info)
            {
                return info.ReleaseRes();
            }
            return DelEffect(hashcode);
        }
        public override void OnLeaveScene()
        {
            base.OnLeaveScene();
            for (int i = _EffectLst.Count - 1; i >= 0; --i)
            {
                _EffectLst[i].Destroy();
            }
            _EffectLst.Clear();
        }
        public override void OnDestroy()
        {
            base.OnDestroy();
            for (int i = 0; i < _EffectLst.Count; ++i)
            {
                _EffectLst[i].Destroy();
            }
            _EffectLst.Clear();
        }

        /// <summary>
        /// Searches every name's map for the hash. If no map holds it, any overflow effect with
        /// that ID is destroyed, and false is returned either way.
        /// </summary>
        public bool ReleaseRes(long hashcode)
        {
            var dicIter = _PoolDic.GetEnumerator();
            while(dicIter.MoveNext())
            {
                UEPoolResInfo info = dicIter.Current.Value.GetResInfo(hashcode);
                if (null != info)
                {
                    return info.ReleaseRes();
                }
            }

            DelEffect(hashcode);
            return false;
        }
        public void AddEffect(object res)
        {
            // The same instance is added only once.
            if (!_EffectLst.Contains(res as UEEffect))
                _EffectLst.Add(res as UEEffect);
        }
        public bool DelEffect(long id)
        {
            for (int i = _EffectLst.Count - 1; i >= 0; --i)
            {
                if (_EffectLst[i].ID == id)
                {
                    _EffectLst[i].Destroy();
                    _EffectLst.RemoveAt(i);
                    return true;
                }
            }
            return false;
        }

	    public static UEEffect GetEffect(string name)
        {
            return null;
        }

    }

    public class UEPool
    {
        /// <summary>
        /// Limit on the total number of entries across all names, checked by Push; it is a public
        /// field, so callers can change it.
        /// </summary>
        public int MaxCount = 200;
        protected Dictionary<string, UEPoolResMap> _PoolDic = new Dictionary<string, UEPoolResMap>();
        public UEPool()
        {
        }

        public Dictionary<string, UEPoolResMap> PoolDic { get { return _PoolDic; } }

        /// <summary>
        /// Recounted on every call by summing each map's Count.
        /// </summary>
        public int ResCountInPool()
        {
            int total = 0;
            var enumerator= _PoolDic.GetEnumerator();
            while(enumerator.MoveNext())
            {
                total += enumerator.Current.Value.Count;
            }
            return total;
        }

        public virtual void PreLoad(string name)
        {

        }
        /// <summary>
        /// Entries start BUSY because the object is being handed out, and the key is the object's
        /// GetHashCode.
        /// </summary>
        public virtual UEPoolResInfo CreateInfo(object res)
        {
            var info = new UEPoolResInfo();
            info.ResObj = res;
            info.HashCode = res.GetHashCode();
            info.Status = PoolObjStatus.BUSY;
            return info;
        }
        /// <summary>
        /// Returns false for an empty name, a null object or a full pool, without creating a map.
        /// Otherwise the map for the name is created on first use, and the result of its Push is
        /// returned.
        /// </summary>
        public virtual bool Push(string name, object res)
        {
            if (string.IsNullOrEmpty(name) || null == res)
            {
                return false;
            }
            if (ResCountInPool() >= MaxCount)
            {
                return false;
            }
            UEPoolResMap resmap = GetPoolMap(name);
            if (null == resmap)
            {
                resmap = new UEPoolResMap(name, this);
                _PoolDic.Add(name, resmap);
            }
            return resmap.Push(name, res);
        }
        /// <summary>
        /// Returns null when the name has no map yet; an empty name also logs a warning.
        /// </summary>
        public virtual object Pop(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                UELogMan.LogWarning(" Name Is NULL or Empty :pool ");
                return null;
            }
            //先读池中是否有没人使用的
            UEPoolResMap resmap = GetPoolMap(name);
            if (null == resmap)
            {
                return null;
            }
            return resmap.Pop(name);
        }
        public virtual bool ReleaseRes(string name, long hashcode)
        {
            if (string.IsNullOrEmpty(name))
            {
                return false;
            }
            UEPoolResMap resmap = GetPoolMap(name);
            if (null == resmap)
            {
                return false;
            }
            return resmap.ReleaseRes(name, hashcode);
        }
        public virtual void Update()
        {
            var enumerator = _PoolDic.GetEnumerator();
            while(enumerator.MoveNext())
            {
                enumerator.Current.Value.Update();
            }
        }
        /// <summary>
        /// Each map is destroyed, then all maps are dropped; OnLeaveScene, by contrast, keeps the
        /// maps.
        /// </summary>
        public virtual void OnDestroy()
        {
            var enumerator = _PoolDic.GetEnumerator();
            while(enumerator.MoveNext())
            {
                enumerator.Current.Value.OnDestroy();
            }
            _PoolDic.Clear();
        }
        public virtual void OnLeaveScene()
        {
            var enumerator = _PoolDic.GetEnumerator();
            while (enumerator.MoveNext())
            {
                enumerator.Current.Value.OnLeaveScene();
            }
        }
        public virtual void DestroyResInfo(string name, long hashcode)
        {
            UEPoolResMap resmap = GetPoolMap(name);
            if (null != resmap)
            {
                resmap.DestroyResInfo(hashcode);
            }
        }
        public UEPoolResInfo GetResInfo(string name, long hashcode)
        {
            UEPoolResMap resmap = GetPoolMap(name);
            if (null == resmap)
            {
                return null;
            }
            return resmap.GetResInfo(hashcode);
        }
        public UEPoolResMap GetPoolMap(string name)
        {
            if (_PoolDic.ContainsKey(name))
            {
                return _PoolDic[name];
            }
            return null;
        }
    }

    public class UEPoolMan
    {
        /// <summary>
        /// Pools in creation order; Update walks them forwards, while Destroy and OnLeaveScene walk
        /// them backwards.
        /// </summary>
        private List<UEPool> _PoolLst = new List<UEPool>();
        public UEPoolMan()
        {
            EffectPool = new UEEffectPool();
            _PoolLst.Add(EffectPool);
        }
        /// <summary>
        /// Not set by the constructor, so Destroy only destroys it when a caller has assigned one.
        /// </summary>
        public GameObject PoolManObj { get; set; }
        public UEEffectPool EffectPool { get; set; }

        public void Update()
        {
            if (0 == _PoolLst.Count) return;
            for (int i = 0; i < _PoolLst.Count; ++i)
            {
                _PoolLst[i].Update();
            }

        }

        public void Destroy()
        {
            for (int i = _PoolLst.Count - 1; i >= 0; --i)
            {
                _PoolLst[i].OnDestroy();
            }
            _PoolLst.Clear();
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

        public void OnLeaveScene()
        {
            for (int i = _PoolLst.Count - 1; i >= 0; --i)
            {
                _PoolLst[i].OnLeaveScene();
            }
        }

    }

    public class UEPoolResInfo
    {
        // The life value of free resources time
        public static float MAXLEFTTIME = 30;
        public object ResObj;
        public long HashCode;
        public PoolObjStatus Status;
        /// <summary>
        /// Starts at MAXLEFTTIME, which is copied in again on every reset; since MAXLEFTTIME is
        /// static, changing it affects all later resets.
        /// </summary>
        public float DestroyTime = MAXLEFTTIME;
        public UEPoolResInfo()
        {
        }

        /// <summary>
        /// Only a BUSY entry becomes IDLE, with its countdown restarted; releasing an entry that is
        /// not BUSY returns false and changes nothing.
        /// </summary>
        public virtual bool ReleaseRes()
        {
            if (Status == PoolObjStatus.BUSY)
            {
                Status = PoolObjStatus.IDLE;
                DestroyTime = MAXLEFTTIME;
                return true;
            }
            return false;
        }
        /// <summary>
        /// Clears the object reference and key and returns the entry to NONE; the pooled object
        /// itself is not destroyed here.
        /// </summary>
        public virtual void Release()
        {
            ResObj = null;
            HashCode = 0;
            Status = PoolObjStatus.NONE;
            DestroyTime = MAXLEFTTIME;
        }

        /// <summary>
        /// The countdown only runs while the entry is DEL, and it uses scaled frame time, so it
        /// stops while Time.timeScale is zero.
        /// </summary>
        public virtual void Update()
        {
            if (Status == PoolObjStatus.DEL)
            {
                DestroyTime -= UnityEngine.Time.deltaTime;
            }
        }
        public virtual void OnDestroy()
        {
            ResObj = null;
            HashCode = 0;
            Status = PoolObjStatus.NONE;
            DestroyTime = MAXLEFTTIME;
        }

    }
}
