/*
 * Preloads the assets a scene needs and reports when they are ready. UEScnPreCacheMan builds its
 * own UEPreCacheItem list from a template list and starts every item in PreCache. It counts the
 * items that will finish later, and each of them calls DecCount when done. OnPreCached runs once
 * the count reaches zero. Paths ending in .mod load through UEModelData, and the rest go through
 * the resource manager's PreloadAsset.
 */
using UnityEngine;
using System.Collections.Generic;
namespace BelraVex
{
	/// <summary>
	/// NORMAL items are waited for; UNBLOCK items are marked loaded at once and never counted.
	/// </summary>
	public enum PRECACHETYPE
    {
        NORMAL = 0,
        UNBLOCK,
    }
    
    public class UEPreCacheItem
    {
        private UEModelData mModelData = null;

        public UEPreCacheItem(string pathname, PRECACHETYPE ctype, ASSET_STAY_TYPE stype,
            LOADPRIORITY priority)
        {
            PreCacheType = ctype;
            PathName = pathname;
            StayType = stype;
            Priority = priority;
            State = PRE_CACHE_STATE.INIT_DATA;

            mModelData = new UEModelData();
            mModelData.LoadPriority = priority;
            mModelData.StayType = stype;
            // The model loader reports completion through OnModelFinished, which updates this item
            // and its parent's count.
            mModelData.OnFinishedCallBack = OnModelFinished;
        }

        public UEScnPreCacheMan ScnParent
        {
            get;
            set;
        }

        public PRECACHETYPE         PreCacheType    { get; set; }
        public string               PathName        { get; set; }  
        public ASSET_STAY_TYPE      StayType        { get; set; }
        public LOADPRIORITY         Priority        { get; set; }
        public List<int>            NpcTid { get; set; }

        public PRE_CACHE_STATE      State { get; set; }
        public bool                 Cached { get; set; }

        public bool IsMonsterInLst(int tid)
        {
            if (null == NpcTid)
                return false;
            return NpcTid.Contains(tid);
        }

        public bool IsLoaded()
        {
            return State == PRE_CACHE_STATE.LOADED;
        }

        public void Reset()
        {
            Cached = false;
            OnLeaveScene();
        }

        //warning:failed or success both return true
        public bool BeginCache()
        {
            if(string.IsNullOrEmpty(PathName))
            {
                State = PRE_CACHE_STATE.FAILED;
                Cached = true;
                return true;
            }

            // Reset releases anything left from an earlier pass before loading again.
            Reset();
            bool rel = true;
            if(PathName.EndsWith(".mod"))
            {
                rel = mModelData.LoadModel(PathName);
            }
            else
            {
                rel = BelraVexRoot.ResMgrImp.PreloadAsset(PathName, OnCacheLoaded, Priority, StayType);
            }
            // A false return means the load was started and a callback will follow, so the parent
            // counts the item. UNBLOCK items return true right after starting. A NORMAL item whose
            // load call fails also returns true and stays in LOADING.
            if (PreCacheType == PRECACHETYPE.UNBLOCK)
            {
                State = PRE_CACHE_STATE.LOADED;
                Cached = true;
                return true;
            }
            State = PRE_CACHE_STATE.LOADING;
            return !rel;
        }

        void OnModelFinished()
        {
            State = PRE_CACHE_STATE.LOADED;
            Cached = true;

            // Only NORMAL items were counted by PreCache, so only they decrement the parent.
            if(PreCacheType == PRECACHETYPE.NORMAL && ScnParent != null)
                ScnParent.DecCount();
        }

        void OnCacheLoaded(string name, object obj)
        {
            State = PRE_CACHE_STATE.LOADED;
            Cached = true;

            // The preload's reference is released as soon as it arrives; the item only records
            // that loading finished.
            BelraVexRoot.ResMgrImp.ReleaseAsset(name);

            if(PreCacheType == PRECACHETYPE.NORMAL && ScnParent != null)
                ScnParent.DecCount();
        }
        //! must be called when leave scene
        public void OnLeaveScene()
        {

            // Non-model items unregister their load callback once a load has been started; the
            // model data is released in every case.
            if (!PathName.EndsWith(".mod"))
            {
                if(State != PRE_CACHE_STATE.INIT_DATA)
                    BelraVexRoot.ResMgrImp.ReleaseAssetCallback(PathName, OnCacheLoaded);
            }
            if(null != mModelData)
            {
                mModelData.Release();
            }
        }
    }

    public class UEScnPreCacheMan
    {
        public static bool NeedCache;
        private List<UEActorEntity> mLstEntity = new List<UEActorEntity>();

        public UEScnPreCacheMan(System.Action OnLoaded)
        {
            LstCacheItem = new List<UEPreCacheItem>();
            OnPreCached = OnLoaded;
        }

        public System.Action                OnPreCached { get; set; }
        public List<UEPreCacheItem>         LstCacheItem { get; set; }

        private int                         Count { get; set; }      

        public void Reset()
        {
            for (int i = 0; i < LstCacheItem.Count; i++)
            {
                LstCacheItem[i].Reset();
            }
            LstCacheItem.Clear();
            Count = 0;
        }

        //! lst
        public void SetLstItem(List<UEPreCacheItem> lst)
        {
            Reset();

            if(null == lst)
                return;

            for(int i = 0; i < lst.Count; i++)
            {
                // Items are rebuilt from path, type, stay type and priority only, so NpcTid and
                // state are not copied; each new item points back to this manager.
                UEPreCacheItem item = new UEPreCacheItem(lst[i].PathName, 
                    lst[i].PreCacheType, lst[i].StayType, lst[i].Priority);
                item.ScnParent = this;
                LstCacheItem.Add(item);
            }
        }

        public void PreCache()
        {
            Count = 0;
            for(int i = 0; i < LstCacheItem.Count; i++)
            {
                if (!LstCacheItem[i].BeginCache())
                {
                    Count += 1;
                }
            }

            // If no item needs waiting, OnPreCached fires at once. For example, two NORMAL items
            // that start loading plus one UNBLOCK item give Count 2, and the second DecCount fires
            // the callback.
            if(Count == 0 && OnPreCached != null)
                OnPreCached();

        }

        public void DecCount()
        {
            Count--;
            // Fires whenever the count is at or below zero after decrementing.
            if(Count <= 0 && OnPreCached != null)
                OnPreCached();
        }
    }
}
