/*
 * Runs the actions of one layer for a UEActionMan. PlayAction clears everything the channel holds,
 * then either starts the new action or, while the parent reports the entity not loaded, parks it
 * in CacheAct until StartCacheAction plays it. QueueAction appends behind the active action.
 * Update and StopAction start the front of the queue once the active slot is empty. Stopping or
 * finishing an action tells the parent through OnActionChanged.
 */
using System.Collections.Generic;

namespace BelraVex
{
    /// <summary>
    /// Plays the entity actions of one layer: one active action, up to three queued behind it, and
    /// one held while the entity is still loading.
    /// </summary>
    public class UEActionChannel
    {
        /// <summary>
        /// Limit shared by CanAddToQueueAction and QueueAction. The active and cached actions are
        /// not counted, so besides them the channel holds at most three.
        /// </summary>
        protected const int MaxQueuedNum = 3;

        protected UEACTIONLAYER mLayer;
        protected UEEntityAction mActiveAct = null;
        /// <summary>
        /// Set by PlayAction in place of starting the action while the entity is not loaded;
        /// StartCacheAction hands it back to PlayAction.
        /// </summary>
        public UEEntityAction CacheAct
        {
            get;
            set;
        }
        /// <summary>
        /// Play order: index 0 is the next to start.
        /// </summary>
        protected List<UEEntityAction> mQueuedActs = new List<UEEntityAction>();
        protected UEActionMan mParent = null;

        public UEActionChannel(UEACTIONLAYER layer, UEActionMan parent)
        {
            mLayer = layer;
            mParent = parent;
        }

        public UEEntityAction ActiveAct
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

        public List<UEEntityAction> QueuedActs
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
        /// Clears every slot without telling the parent. The cached action is only stopped, while
        /// the active and queued ones are destroyed.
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
        /// Like OnDestroy, but the active action is stopped rather than destroyed. The parent is
        /// told once for each of the cached and active actions cleared. Queued actions are still
        /// destroyed.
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

        /// <summary>
        /// Only the active action is checked, so a cached or queued action with that name gives
        /// false.
        /// </summary>
        public bool IsActionPlaying(string actname)
        {
            if (mActiveAct == null)
            {
                return false;
            }
            
            return mActiveAct.IsActionBar(actname);
        }

        /// <summary>
        /// Same tests as QueueAction, made before an action is built. Only the last queued action
        /// is compared, so a queue of A, B, A is allowed but A, A is refused.
        /// </summary>
        public bool CanAddToQueueAction( string actname)
        {
            if (mQueuedActs.Count >= MaxQueuedNum)
            {
                return false;
            }

            UEEntityAction back = mQueuedActs.Count <= 0 ? null : mQueuedActs[mQueuedActs.Count - 1];
            if (back != null && back.IsActionBar(actname))
            {
                UELogMan.LogError("Do not queue the same action more than once! channel: " + mLayer, LoggerFile.LF_DEFAULT);
                return false;
            }

            return true;
        }

        public bool QueueAction(UEEntityAction act)
        {
            if (act == null)
            {
                return false;
            }

            if (mQueuedActs.Count >= MaxQueuedNum)
            {
                return false;
            }

            UEEntityAction back = mQueuedActs.Count <= 0 ? null : mQueuedActs[mQueuedActs.Count - 1];
            if (back != null && back.IsActionBar(act.ActionData.ActName))
            {
                UELogMan.LogError("Do not queue the same action more than once! channel: " + mLayer, LoggerFile.LF_DEFAULT);
                return false;
            }

            mQueuedActs.Add(act);
            return true;
        }

        /// <summary>
        /// Returns true whenever act has data, whether it started, was cached or was already
        /// playing. It returns false only for a missing action or missing data.
        /// </summary>
        public bool PlayAction(UEEntityAction act, bool restart = false)
        {
            if (act == null || act.ActionData == null)
            {
                UELogMan.LogError("play action actionbar is null! channel: " + mLayer, LoggerFile.LF_DEFAULT);
                return false;
            }

            // Same name already active and no restart: the running action keeps going and act is
            // not used.
            if (mActiveAct != null && mActiveAct.IsActionBar(act.ActionData.ActName) && restart == false)
            {
                return true;
            }

            // The queue is discarded by every play that gets past the check above, and the parent
            // is not notified here.
            OnDestroy();

            if (mParent.IsEntityLoaded() == false)
            {
                if (CacheAct != null && CacheAct.IsActionBar(act.ActionData.ActName))
                {
                    return true;
                }

                // act waits here, and the channel now holds nothing else.
                CacheAct = act;
                return true;
            }

            mActiveAct = act;
            mActiveAct.Start();

            return true;
        }

        /// <summary>
        /// While an action is cached the call ends there, returning true whether or not the name
        /// matched, and the queue is left alone. Otherwise a matching active action is stopped.
        /// Then, if the active slot is empty, the first queued action starts.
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
            // This also runs when the slot was already empty, so the queue can advance even if
            // nothing was stopped.
            if (mActiveAct == null && mQueuedActs.Count > 0)
            {
                mActiveAct = mQueuedActs[0];
                mActiveAct.Start();
                mQueuedActs.RemoveAt(0);
            }
            return true;
        }

        /// <summary>
        /// For when the entity has loaded. CacheAct is cleared first, because PlayAction's
        /// OnDestroy would otherwise stop the very action it is about to play. If the entity is
        /// still not loaded, PlayAction caches it again.
        /// </summary>
        public void StartCacheAction()
        {
            if (CacheAct != null)
            {
                UEEntityAction tmpact = CacheAct;
                CacheAct = null;

                PlayAction(tmpact, false);
            }
        }

        /// <summary>
        /// Queued actions never started, so they are destroyed rather than stopped.
        /// </summary>
        public void RemoveQueuedActs()
        {
            for (int i = 0; i < mQueuedActs.Count; i++)
            {
                mQueuedActs[i].OnDestroy();
            }
            mQueuedActs.Clear();
        }

        /// <summary>
        /// The active action is updated. Once LifeOver is set, it is destroyed and the parent told.
        /// In the same call the first queued action starts, but it is not updated until the next
        /// call.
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

        protected void OnActionChanged()
        {
            if (mParent != null)
            {
                mParent.OnActionChanged();
            }
        }
    }
}
