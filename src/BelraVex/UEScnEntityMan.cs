/*
 * Keeps a scene's entities in a map keyed by GUID, with new entities waiting in a pending list
 * until Update moves them in. Each frame, Update copies the map into a snapshot, starts any load
 * that is due, and updates every entity. LateUpdate then walks the same snapshot, so it must run
 * after Update. Both passes skip entities removed from the map since the snapshot was taken.
 */
using System.Collections.Generic;

namespace BelraVex
{
    /// <summary>
    /// The entities of a scene by GUID. An entity added joins the updated ones at the next update;
    /// one deleted leaves at once and none is precached here, so the delete and precache lists stay
    /// empty.
    /// </summary>
    public class UEScnEntityMan
    {
        private Dictionary<long, UEEntity> mDicEntity = new Dictionary<long, UEEntity>();
        private List<UEEntity> mLstAdd = new List<UEEntity>();
        private List<UEEntity> mLstUpdate = new List<UEEntity>();
        private List<UEEntity> mLstDel = new List<UEEntity>();
        private List<UEEntity> mLstPreCache = new List<UEEntity>();

        public Dictionary<long, UEEntity> GetEntityDic()
        {
            return mDicEntity;
        }

        public List<UEEntity> GetAddlst()
        {
            return mLstAdd;
        }

        public List<UEEntity> GetDellst()
        {
            return mLstDel;
        }

        public List<UEEntity> GetPreCachelst()
        {
            return mLstPreCache;
        }

        public void Add(UEEntity entity)
        {
            mLstAdd.Add(entity);
        }

        public void Del(UEEntity entity)
        {
            mLstAdd.Remove(entity);
            mDicEntity.Remove(entity.GUID);
        }

        /// <summary>
        /// Searches by ID, not GUID, walking the map before the pending list; it returns the first
        /// match found, or null if none matches.
        /// </summary>
        public UEEntity GetEntityByID(long id)
        {
            foreach (KeyValuePair<long, UEEntity> pair in mDicEntity)
            {
                if (pair.Value.ID == id)
                {
                    return pair.Value;
                }
            }
            for (int i = 0; i < mLstAdd.Count; i++)
            {
                if (mLstAdd[i].ID == id)
                {
                    return mLstAdd[i];
                }
            }
            return null;
        }

        public void Update()
        {
            for (int i = 0; i < mLstAdd.Count; i++)
            {
                // The indexer is used instead of Add, so a second entity with an existing GUID
                // replaces the first rather than throwing.
                mDicEntity[mLstAdd[i].GUID] = mLstAdd[i];
            }
            mLstAdd.Clear();
            mLstUpdate.Clear();
            mLstUpdate.AddRange(mDicEntity.Values);
            for (int i = 0; i < mLstUpdate.Count; i++)
            {
                UEEntity entity = mLstUpdate[i];
                // An entity removed by an earlier entity's Update in this same pass is skipped.
                if (!mDicEntity.ContainsKey(entity.GUID))
                {
                    continue;
                }
                // An actor's first Load only marks it LOADING; the load itself starts here.
                if (!entity.LoadStarted && (entity.LoadType == UEENTITY_LOAD_TYPE.LOADING || entity.LoadType == UEENTITY_LOAD_TYPE.LOADING_NO_WAITING))
                {
                    // The flag is set before Load so each entity starts its load at most once.
                    entity.LoadStarted = true;
                    entity.Load();
                }
                entity.Update();
            }
        }

        /// <summary>
        /// Uses the snapshot from the last Update, so entities added since then wait until the next
        /// frame.
        /// </summary>
        public void LateUpdate()
        {
            for (int i = 0; i < mLstUpdate.Count; i++)
            {
                if (mDicEntity.ContainsKey(mLstUpdate[i].GUID))
                {
                    mLstUpdate[i].LateUpdate();
                }
            }
        }

        /// <summary>
        /// Destroys every entity.
        /// </summary>
        public void Clear()
        {
            // Moves pending entities into the map first, so they are destroyed too.
            Update();
            foreach (KeyValuePair<long, UEEntity> pair in mDicEntity)
            {
                pair.Value.OnDestroy();
            }
            mDicEntity.Clear();
            mLstUpdate.Clear();
        }
    }
}
