/*
 * Owns the running attack actions, each keyed by its own GetHashCode. AddAttackAction creates the
 * action and asks the resource manager for the file asynchronously, with the action's OnLoadData
 * as callback. If there is no manager or it refuses, the action is loaded empty at once. Update
 * advances every action by the frame's delta and removes those that report they are over.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// The attack action module: plays attack files, keyed by the hash code that AddAttackAction's
    /// caller keeps to remove them early.
    /// </summary>
    public class UEAttackActionMan
    {
        private Dictionary<int, UEAttackAction> mDicAction = new Dictionary<int, UEAttackAction>();
        /// <summary>
        /// Keys of finished actions, collected during the loop because the dictionary cannot change
        /// while enumerated; reused every frame.
        /// </summary>
        private List<int> mLstEnded = new List<int>();

        public UEAttackActionMan()
        {
        }

        public UEAttackAction AddAttackAction(UEAttackActionParam param)
        {
            UEAttackAction action = new UEAttackAction(param);
            // A caller can pass action.GetHashCode() to RemoveAttackAction to end it early.
            mDicAction.Add(action.GetHashCode(), action);
            if (BelraVexRoot.ResMgrImp == null || !BelraVexRoot.ResMgrImp.GetAsset(param.AttName, action.OnLoadData, param.Priority, param.StayType, LOAD_ASYNC.ASYNC))
            {
                action.OnLoadData(param.AttName, null);
            }
            return action;
        }

        /// <summary>
        /// Unknown keys are ignored, so removing the same key twice does nothing.
        /// </summary>
        public void RemoveAttackAction(int guid)
        {
            UEAttackAction action;
            if (mDicAction.TryGetValue(guid, out action))
            {
                Release(action);
                mDicAction.Remove(guid);
            }
        }

        public void PreLoad(UEAttackActionParam param)
        {
            if (BelraVexRoot.ResMgrImp != null && !string.IsNullOrEmpty(param.AttName))
            {
                BelraVexRoot.ResMgrImp.PreloadAsset(param.AttName, null, param.Priority, param.StayType);
            }
        }

        public void Update()
        {
            foreach (KeyValuePair<int, UEAttackAction> pair in mDicAction)
            {
                if (!pair.Value.Update(Time.deltaTime))
                {
                    mLstEnded.Add(pair.Key);
                }
            }
            for (int i = 0; i < mLstEnded.Count; i++)
            {
                RemoveAttackAction(mLstEnded[i]);
            }
            mLstEnded.Clear();
        }

        /// <summary>
        /// Releases each action in the loop, then clears the map once afterward.
        /// </summary>
        public void Destroy()
        {
            foreach (KeyValuePair<int, UEAttackAction> pair in mDicAction)
            {
                Release(pair.Value);
            }
            mDicAction.Clear();
        }

        /// <summary>
        /// Drops the pending load callback, so an action removed before its file arrives is not
        /// filled later. It gives the asset back only if OnLoadData received one.
        /// </summary>
        private void Release(UEAttackAction action)
        {
            action.Destroy();
            if (BelraVexRoot.ResMgrImp != null)
            {
                BelraVexRoot.ResMgrImp.ReleaseAssetCallback(action.Param.AttName, action.OnLoadData);
                if (action.HoldsAsset)
                {
                    BelraVexRoot.ResMgrImp.ReleaseAsset(action.Param.AttName);
                }
            }
        }
    }
}
