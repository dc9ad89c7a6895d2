/*
 * Runs the logic action bars of one layer: at most one active bar, one bar cached while the parent
 * manager reports its entity not loaded, and a queue of up to three waiting bars. PlayAction
 * replaces everything on the channel, while QueueAction appends to the queue. Update ticks the
 * active bar, destroys it once LifeOver is set and starts the oldest queued bar. StartCacheAction
 * replays the cached bar once the entity has loaded. StopAllAction, StopAction and Update tell the
 * parent manager when they clear the active or cached bar.
 */
using UnityEngine;
using System.Collections.Generic;

namespace BelraVex
{
    public class UELogicActionBarChannel
    {
        /// <summary>
        /// Both CanAddToQueueAction and QueueAction check this cap, so a fourth waiting bar is
        /// refused.
        /// </summary>
        protected const int MaxQueuedNum = 3;

        protected UEACTIONLAYER mLayer;
        protected UELogicActionBar mActiveAct = null;
        /// <summary>
        /// Set only by PlayAction while the entity is not loaded. StartCacheAction, the stop
        /// methods and OnDestroy clear it.
        /// </summary>
        public UELogicActionBar CacheAct
        {
            get;
            set;
        }
        /// <summary>
        /// First in, first out: index 0 is started next, by Update or StopAction.
        /// </summary>
        protected List<UELogicActionBar> mQueuedActs = new List<UELogicActionBar>();
        protected UELogicActionBarMan mParent = null;

        public UELogicActionBarChannel(UEACTIONLAYER layer, UELogicActionBarMan parent)
        {
            mLayer = layer;
            mParent = parent;
        }

        public UELogicActionBar ActiveAct
        {
            get
            {
                return mActiveAct;
            }
            set
            {
                mActiveAct = value;
            }
        }

        public List<UELogicActionBar> QueuedActs
        {
            get
            {
                return mQueuedActs;
            }
            set
            {
                mQueuedActs = value;
            }
        }

        public UEACTIONLAYER Layer
        {
            get
            {
                return mLayer;
            }
            set
            {
                mLayer = value;
            }
        }

        /// <summary>
        /// Clears cache, active bar and queue without notifying the parent. The cached bar is only
        /// stopped, while the active and queued bars are destroyed.
        /// </summary>
        public void OnDestroy()
        {
            if (CacheAct != null)
            {
                CacheAct.StopAction();
                CacheAct = null;
            }
            if (mActiveAct != null)
            {
                mActiveAct.OnDestroy();
                mActiveAct = null;
            }
            RemoveQueuedActs();
        }

        /// <summary>
        /// The active bar is stopped, not destroyed. The parent is notified once for each slot that
        /// was cleared, so up to twice per call.
        /// </summary>
        public void StopAllAction()
        {
            if (CacheAct != null)
            {
                CacheAct.StopAction();
                CacheAct = null;

                OnActionChanged();
            }
            if (mActiveAct != null)
            {
                mActiveAct.StopAction();
                mActiveAct = null;

                OnActionChanged();
            }
            RemoveQueuedActs();
        }

        public bool IsActionPlaying(string actname)
        {
            if (mActiveAct == null)
            {
                return false;
            }
            
            return mActiveAct.IsActionBar(actname);
        }

        /// <summary>
        /// Compares only against the last queued bar. A, B then A is accepted, but A then A is
        /// refused.
        /// </summary>
        public bool CanAddToQueueAction( string actname)
        {
            if (mQueuedActs.Count >= MaxQueuedNum)
            {
                return false;
            }

            UELogicActionBar back = mQueuedActs.Count <= 0 ? null : mQueuedActs[mQueuedActs.Count - 1];
            if (back != null && back.IsActionBar(actname))
            {
                UELogMan.LogError("Do not queue the same action more than once! channel: " + mLayer, LoggerFile.LF_DEFAULT);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Applies the same cap and back-of-queue name check as CanAddToQueueAction. act.ActionData
        /// must be non-null.
        /// </summary>
        public bool QueueAction(UELogicActionBar act)
        {
            if (act == null)
            {
                return false;
            }

            if (mQueuedActs.Count >= MaxQueuedNum)
            {
                return false;
            }

            UELogicActionBar back = mQueuedActs.Count <= 0 ? null : mQueuedActs[mQueuedActs.Count - 1];
            if (back != null && back.IsActionBar(act.ActionData.ActName))
            {
                UELogMan.LogError("Do not queue the same action more than once! channel: " + mLayer, LoggerFile.LF_DEFAULT);
                return false;
            }

            mQueuedActs.Add(act);
            // No need to update priority and play the action now.
            // It'll be handled in the Update function
            return true;
        }

        /// <summary>
        /// If the same name is already active and restart is false, returns true and leaves that
        /// bar running. Otherwise OnDestroy wipes the cache, the active bar and the whole queue,
        /// then the new bar is cached or started. Returns false only for a null bar or null
        /// ActionData.
        /// </summary>
        public bool PlayAction(UELogicActionBar act, bool restart = false)
        {
            if (act == null || act.ActionData == null)
            {
                UELogMan.LogError("play action actionbar is null! channel: " + mLayer, LoggerFile.LF_DEFAULT);
                return false;
            }

            if (mActiveAct != null && mActiveAct.IsActionBar(act.ActionData.ActName) && restart == false)
            {
                return true;
            }

            OnDestroy();

            //如果实体还没有 load 完成，则缓存起来
            if (mParent.IsEntityLoaded() == false)
            {
                if (CacheAct != null && CacheAct.IsActionBar(act.ActionData.ActName))
                {
                    return true;
                }

                CacheAct = act;
                return true;
            }

            // The new bar starts at once, and the parent is not notified here.
            mActiveAct = act;
            mActiveAct.Start();

            return true;
        }

        /// <summary>
        /// While a bar is cached, only the cache is examined, and the call returns true even if the
        /// name differs; the active bar and queue stay untouched. Otherwise a matching active bar
        /// is stopped and the oldest queued bar is started at once instead of waiting for Update.
        /// Returns false only for an empty name.
        /// </summary>
        public bool StopAction(string name)
        {
            if(string.IsNullOrEmpty(name))
            {
                return false;
            }

            if (CacheAct != null)
            {
                if (CacheAct.IsActionBar(name))
                {
                    CacheAct.StopAction();
                    CacheAct = null;

                    OnActionChanged();
                }
                return true;
            }
            if (mActiveAct != null && mActiveAct.IsActionBar(name))
            {
                mActiveAct.StopAction();
                mActiveAct = null;

                OnActionChanged();
            }
            // This also runs when no bar was active before the call, so it can start a queued bar
            // even if nothing matched.
            if (mActiveAct == null && mQueuedActs.Count > 0)
            {
                mActiveAct = mQueuedActs[0];
                mActiveAct.Start();
                mQueuedActs.RemoveAt(0);
            }
            return true;
        }

        /// <summary>
        /// CacheAct is cleared before PlayAction because PlayAction calls OnDestroy, which would
        /// stop the cached bar. If the entity is still not loaded, PlayAction caches the bar again.
        /// </summary>
        public void StartCacheAction()
        {
            if (CacheAct != null)
            {
                UELogicActionBar tmpact = CacheAct;
                CacheAct = null;

                PlayAction(tmpact, false);
            }
        }

        public void RemoveQueuedActs()
        {
            for (int i = 0; i < mQueuedActs.Count; i++)
            {
                mQueuedActs[i].OnDestroy();
            }
            mQueuedActs.Clear();
        }

        /// <summary>
        /// Ticks the active bar, retires it once LifeOver is set, then promotes the head of the
        /// queue in the same call. The promoted bar gets its first Update on the next call.
        /// </summary>
        public void Update()
        {
            if (mActiveAct != null)
            {
                mActiveAct.Update();

                if (mActiveAct.LifeOver)
                {
                    mActiveAct.OnDestroy();

                    mActiveAct = null;

                    OnActionChanged();
                }
            }

            if (mActiveAct == null && mQueuedActs.Count > 0)
            {
                mActiveAct = mQueuedActs[0];
                mActiveAct.Start();
                mQueuedActs.RemoveAt(0);
            }
        }

        /// <summary>
        /// Forwards to the parent manager when one is set. Without a parent, changes are not
        /// reported anywhere.
        /// </summary>
        protected void OnActionChanged()
        {
            if (mParent != null)
            {
                mParent.OnActionChanged();
            }
        }
    }
}
