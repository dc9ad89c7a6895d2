/*
 * Keeps an actor's list of action templates and plays them through one channel per action layer.
 * Play and queue requests find a template by name or list index, clone it into a new
 * UEEntityAction, and hand the clone to that layer's channel, creating the channel on first use.
 * Layers flagged in mStopLayers accept play requests without playing them. Update ticks every
 * channel; when ActionChanged is set, it re-selects the current active action across channels and
 * refreshes its hanger and animation. The same template list also backs editor search filtering,
 * binary load and save, and a name comparer used for sorting.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;

namespace BelraVex
{
    public class UEActionMan
    {
        /// <summary>
        /// Owner model. Every cloned action is built with it, and it supplies the entity load state
        /// and the clip list.
        /// </summary>
        protected UEModel mParent = null;
        /// <summary>
        /// The action GetCurActiveChannelAction chose at the last change. Hanger changes, animation
        /// checks and hide resets apply to it.
        /// </summary>
        protected UEEntityAction mCurActiveAct = null;
        /// <summary>
        /// Set from outside through ActionChanged. Update handles it at most once per call and then
        /// clears it.
        /// </summary>
        protected bool mActionChanged = false;
        /// <summary>
        /// One channel per layer, created lazily by the play and queue methods. Only Destroy
        /// removes channels.
        /// </summary>
        protected Dictionary<UEACTIONLAYER, UEActionChannel> mActionChannelMap = new Dictionary<UEACTIONLAYER, UEActionChannel>();
        /// <summary>
        /// Templates only. Play and queue methods always work on clones made with CloneData, never
        /// on these objects.
        /// </summary>
        protected List<UEEntityAction> mManActionList = new List<UEEntityAction>();
        /// <summary>
        /// A true entry marks a layer as force-stopped. A missing key reads as false in
        /// PlayChannelAction.
        /// </summary>
        protected Dictionary<UEACTIONLAYER, bool> mStopLayers = new Dictionary<UEACTIONLAYER, bool>();
        /// <summary>
        /// Pending search text from SetSearchText. It has no effect on filtering until DoSearch
        /// copies it into mSearchText.
        /// </summary>
        protected string mCurSearchText = string.Empty;
        protected string mSearchText = string.Empty;
        /// <summary>
        /// Maps each position in the last filtered name list to its index in ActionList.
        /// GetActionNameListByFilter rebuilds it.
        /// </summary>
        protected Dictionary<int, int> searchIndexToRealIndex = new Dictionary<int, int>();

        public UEActionMan(UEModel actor)
        {
            mParent = actor;
        }

        internal UEEntityAction CurAvtiveAct
        {
            get
            {
                return mCurActiveAct;
            }
            set
            {
                mCurActiveAct = value;
            }
        }

        public UEModel Parent
        {
            get
            {
                return mParent;
            }
            set
            {
                mParent = value;
            }
        }

        public List<UEEntityAction> ActionList
        {
            get
            {
                return mManActionList;
            }
            set
            {
                mManActionList = value;
            }
        }

        public bool ActionChanged
        {
            get
            {
                return mActionChanged;
            }
            set
            {
                mActionChanged = value;
            }
        }

        /// <summary>
        /// Returns false when there is no parent or no entity; otherwise returns the entity's own
        /// load flag.
        /// </summary>
        internal bool IsEntityLoaded()
        {
            if (mParent == null)
            {
                return false;
            }
            if (mParent.Entity == null)
            {
                return false;
            }
            return mParent.Entity.IsLoaded();
        }

        /// <summary>
        /// Starts from the parent's clip list and removes each clip used by another action, so the
        /// caller sees unused clips plus the clip already on this name and layer. Example: clips
        /// [idle, run, hit], run used on layer A, hit on layer B; calling with ("run", "A") skips
        /// run and removes hit, giving [idle, run].
        /// </summary>
        public List<string> GetAnimLstForAction(string animname, string layer)
        {
            List<string> animList = mParent.GetAnimationClipList();
            for (int i = 0; i < mManActionList.Count; i++)
            {
                UEActionAnimation actAnim = mManActionList[i].GetActionComponent<UEActionAnimation>();
                // An action that uses animname on the same layer is skipped, so its clip stays
                // in the list. Every other used clip is removed once.
                if (actAnim == null || (actAnim.Animation == animname && layer == actAnim.EntityAct.Layer))
                {
                    continue;
                }
                if (animList.Contains(actAnim.Animation))
                {
                    // List.Remove drops only the first matching entry, so a clip that appears
                    // twice in the parent list keeps one copy per extra use.
                    animList.Remove(actAnim.Animation);
                }
            }
            return animList;
        }

        internal Dictionary<UEACTIONLAYER, UEActionChannel> GetActionChannelMap()
        {
            return mActionChannelMap;
        }

        /// <summary>
        /// Editor-only play by list index. It builds a parameter set with restart off and camera
        /// shake on, then plays through PlayAction. It returns the running clone found by GetAction
        /// rather than the template; the template is passed back through oriaction. target must be
        /// non-null because its ID is read.
        /// </summary>
        public UEEntityAction PlayAct(int index, UEActorEntity target, ref UEEntityAction oriaction, EffectLV effectlv = EffectLV.NORMAL)
        {
            if (!BelraVexRoot.IsEditor)
            {
                return null;
            }
            UEEntityAction action = GetActionInList(index);
            if (action == null)
            {
                return null;
            }
            UEActionParam param = new UEActionParam(action.ActName);
            param.restart = false;
            param.shakecamera = true;
            param.effectlv = effectlv;
            param.targetentityid = target.ID;
            // targetPos is passed both by ref and as a value argument. Whatever the call leaves in
            // it becomes param.targetPos.
            Vector3 targetPos = Vector3.zero;
            UEAttackActionEvent.GetPositionByID(target.ID, ref targetPos, targetPos, "default");
            param.targetPos = targetPos;
            PlayAction(param);
            oriaction = action;
            // If PlayAction refused, this can still return an already running clone with the same
            // name, or null.
            return GetAction(param.actName);
        }

        /// <summary>
        /// Editor-only play from a caller's parameters. Unlike PlayAction, an existing channel for
        /// the layer is destroyed first. There is no already-playing check and Percent is not set.
        /// </summary>
        public UEEntityAction PlayAct(UEActionParam param, ref UEEntityAction oriaction)
        {
            if (!BelraVexRoot.IsEditor)
            {
                return null;
            }
            if (string.IsNullOrEmpty(param.actName))
            {
                return null;
            }
            UEEntityAction action = GetActionInList(param.actName);
            if (action == null)
            {
                return null;
            }
            UEActionChannel channel = null;
            if (!mActionChannelMap.TryGetValue(action.ActionLayer, out channel))
            {
                channel = new UEActionChannel(action.ActionLayer, this);
                mActionChannelMap.Add(action.ActionLayer, channel);
            }
            else
            {
                channel.OnDestroy();
            }
            if (channel == null)
            {
                return null;
            }
            // Camera shake is forced on whatever the caller passed.
            param.shakecamera = true;
            UEEntityAction newAction = new UEEntityAction(param, mParent);
            newAction.CloneData(action);
            newAction.LifeOver = true;
            // A clone with no components has nothing to run, so it is destroyed and the request
            // fails. The other play and queue paths repeat this check.
            if (newAction.ListComponent.Count == 0)
            {
                newAction.OnDestroy();
                return null;
            }
            if (!PlayChannelAction(channel, newAction, param.restart))
            {
                newAction.OnDestroy();
                return null;
            }
            oriaction = action;
            return GetAction(param.actName);
        }

        /// <summary>
        /// Editor-only queue by list index. It returns the template, not the queued clone, and
        /// returns it even when queueing fails, because the bool from QueueAction(param) is
        /// ignored.
        /// </summary>
        public UEEntityAction QueueAction(int index, UEActorEntity target)
        {
            if (!BelraVexRoot.IsEditor)
            {
                return null;
            }
            UEEntityAction action = GetActionInList(index);
            if (action == null)
            {
                return null;
            }
            UEActionParam param = new UEActionParam(action.ActName);
            param.targetentityid = target.ID;
            QueueAction(param);
            return action;
        }

        /// <summary>
        /// Stops everything on the template's layer, not only actions with this template's name.
        /// </summary>
        public void StopAction(int index)
        {
            if (!BelraVexRoot.IsEditor)
            {
                return;
            }
            UEEntityAction action = GetActionInList(index);
            if (action == null)
            {
                return;
            }
            StopChannelAction(action.ActionLayer);
        }

        /// <summary>
        /// Sorts ActionList in place, which reorders the indices used by GetActionInList(int),
        /// RemoveAction and the search map. Each action whose branch matches is then preloaded with
        /// its own GetPriority. Returns false only for an empty list.
        /// </summary>
        public bool PreLoadByBranch(int branch, LOADPRIORITY priority = LOADPRIORITY.NORMAL, ASSET_STAY_TYPE staytype = ASSET_STAY_TYPE.USE_LIFE)
        {
            if (ActionList.Count == 0)
            {
                return false;
            }
            ActionList.Sort(UEEntityAction.SortByPriority);
            for (int i = 0; i < ActionList.Count; i++)
            {
                if (ActionList[i].IsBranch(branch))
                {
                    ActionList[i].PreLoad(ActionList[i].GetPriority(), staytype);
                }
            }
            return true;
        }

        /// <summary>
        /// Returns true for any non-empty name, even when no template matches and nothing is
        /// preloaded.
        /// </summary>
        public bool PreLoad(string actname)
        {
            if (string.IsNullOrEmpty(actname))
            {
                return false;
            }
            UEEntityAction action = GetActionInList(actname);
            if (action != null)
            {
                action.PreLoad(LOADPRIORITY.NORMAL, ASSET_STAY_TYPE.USE_LIFE);
            }
            return true;
        }

        /// <summary>
        /// Looks up the template, gets or creates its layer channel, then clones and plays it. When
        /// restart is false and the channel already plays this name, it returns false and leaves
        /// the running clone alone.
        /// </summary>
        public bool PlayAction(UEActionParam param)
        {
            if (string.IsNullOrEmpty(param.actName))
            {
                return false;
            }
            UEEntityAction action = GetActionInList(param.actName);
            if (action == null)
            {
                return false;
            }
            UEACTIONLAYER layer = action.ActionLayer;
            UEActionChannel channel = null;
            if (!mActionChannelMap.TryGetValue(layer, out channel))
            {
                channel = new UEActionChannel(layer, this);
                mActionChannelMap.Add(layer, channel);
            }
            if (!param.restart && channel.IsActionPlaying(param.actName))
            {
                return false;
            }
            UEEntityAction newAction = new UEEntityAction(param, mParent);
            newAction.CloneData(action);
            // Percent is the reciprocal of playSpeed: speed 2 gives 0.5 and speed 0.5 gives 2. A
            // speed of 0 maps to 0 so there is no division by zero.
            newAction.Percent = param.playSpeed != 0f ? 1f / param.playSpeed : 0f;
            newAction.LifeOver = true;
            if (newAction.ListComponent.Count == 0)
            {
                newAction.OnDestroy();
                return false;
            }
            // The channel did not take the clone, so it is destroyed here. On the force-stopped
            // path PlayChannelAction reports success instead, and the clone is neither played nor
            // destroyed.
            if (!PlayChannelAction(channel, newAction, param.restart))
            {
                newAction.OnDestroy();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same lookup and lazy channel creation as PlayAction, but the clone is appended to the
        /// channel's queue instead of replacing what plays. The channel decides whether the name
        /// may be queued, and mStopLayers is not consulted.
        /// </summary>
        public bool QueueAction(UEActionParam param)
        {
            if (string.IsNullOrEmpty(param.actName))
            {
                return false;
            }
            UEEntityAction action = GetActionInList(param.actName);
            if (action == null)
            {
                // This message reads Parent.Entity, so a failed lookup needs both Parent and its
                // Entity set.
                UELogMan.LogMsg("QueueAction no action of name: " + param.actName + " entity:" + Parent.Entity.PathName + " guid:" + Parent.Entity.GUID, LoggerFile.LF_DEFAULT);
                return false;
            }
            UEACTIONLAYER layer = action.ActionLayer;
            UEActionChannel channel = null;
            if (!mActionChannelMap.TryGetValue(layer, out channel))
            {
                channel = new UEActionChannel(layer, this);
                mActionChannelMap.Add(layer, channel);
            }
            if (channel == null || !channel.CanAddToQueueAction(param.actName))
            {
                return false;
            }
            UEEntityAction newAction = new UEEntityAction(param, mParent);
            newAction.CloneData(action);
            newAction.LifeOver = true;
            if (newAction.ListComponent.Count == 0)
            {
                newAction.OnDestroy();
                return false;
            }
            if (!QueueChannelAction(channel, newAction))
            {
                newAction.OnDestroy();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the active clone of the first channel, in dictionary order, that reports this
        /// name as playing. Templates are never returned here.
        /// </summary>
        public UEEntityAction GetAction(string actname)
        {
            if (string.IsNullOrEmpty(actname))
            {
                return null;
            }
            foreach (KeyValuePair<UEACTIONLAYER, UEActionChannel> pair in mActionChannelMap)
            {
                UEActionChannel channel = pair.Value;
                if (channel != null && channel.IsActionPlaying(actname))
                {
                    return channel.ActiveAct;
                }
            }
            return null;
        }

        /// <summary>
        /// Asks every channel to stop the name and always returns true, whether or not anything
        /// matched.
        /// </summary>
        public bool StopActionByName(string name)
        {
            foreach (KeyValuePair<UEACTIONLAYER, UEActionChannel> pair in mActionChannelMap)
            {
                if (pair.Value != null)
                {
                    pair.Value.StopAction(name);
                }
            }
            return true;
        }

        public void StopChannelAction(UEACTIONLAYER layer)
        {
            if (mActionChannelMap.ContainsKey(layer))
            {
                mActionChannelMap[layer].StopAllAction();
            }
        }

        /// <summary>
        /// Sets the force-stop flag first, then stops the channel's current actions. While the flag
        /// stays set, PlayChannelAction swallows play requests for this layer.
        /// </summary>
        public void StopChannelActionForce(UEACTIONLAYER layer)
        {
            if (mStopLayers.ContainsKey(layer))
            {
                mStopLayers[layer] = true;
            }
            else
            {
                mStopLayers.Add(layer, true);
            }
            if (mActionChannelMap.ContainsKey(layer))
            {
                mActionChannelMap[layer].StopAllAction();
            }
        }

        /// <summary>
        /// Only clears the flag. Nothing stopped by StopChannelActionForce is restarted.
        /// </summary>
        public void RecoverChannelActionForce(UEACTIONLAYER layer)
        {
            if (mStopLayers.ContainsKey(layer))
            {
                mStopLayers[layer] = false;
            }
            else
            {
                mStopLayers.Add(layer, false);
            }
        }

        internal void StopAllChannelAction()
        {
            foreach (KeyValuePair<UEACTIONLAYER, UEActionChannel> pair in mActionChannelMap)
            {
                pair.Value.StopAllAction();
            }
        }

        /// <summary>
        /// Only the death layer's channel keeps running.
        /// </summary>
        internal void StopChannelExceptDeath()
        {
            foreach (KeyValuePair<UEACTIONLAYER, UEActionChannel> pair in mActionChannelMap)
            {
                if (pair.Key != UEACTIONLAYER.DEATH_LAYER)
                {
                    pair.Value.StopAllAction();
                }
            }
        }

        /// <summary>
        /// Channels tick before the flag is read, so a flag raised during these ticks is handled in
        /// the same call. It is cleared only after OnActionChanged runs.
        /// </summary>
        internal void Update()
        {
            UpdateActionChannels();
            if (mActionChanged)
            {
                OnActionChanged();
                mActionChanged = false;
            }
        }

        internal void DoChangeHanger()
        {
            if (mCurActiveAct != null)
            {
                mCurActiveAct.ChangeHanger();
            }
        }

        /// <summary>
        /// Work happens only when the chosen action is a different object from mCurActiveAct.
        /// Repeated calls with the same winner skip the hanger change and the animation check.
        /// </summary>
        internal void OnActionChanged()
        {
            UEEntityAction action = GetCurActiveChannelAction();
            if (!object.ReferenceEquals(action, mCurActiveAct))
            {
                mCurActiveAct = action;
                DoChangeHanger();
                CheckAnimation();
            }
        }

        public void ResetHideAction()
        {
            if (mCurActiveAct == null)
            {
                return;
            }
            mCurActiveAct.ResetHideAction();
        }

        public void CheckAnimation()
        {
            if (mCurActiveAct != null)
            {
                mCurActiveAct.CheckAnim();
            }
        }

        /// <summary>
        /// Picks the active action with the highest animation layer; on a tie, the one with the
        /// smaller LocalTime wins. Example: A and B on the same layer with LocalTime 2.0 and 0.5
        /// gives B. If layer and time both tie, the first one met in dictionary order stays.
        /// </summary>
        public UEEntityAction GetCurActiveChannelAction()
        {
            UEEntityAction result = null;
            foreach (KeyValuePair<UEACTIONLAYER, UEActionChannel> pair in mActionChannelMap)
            {
                UEEntityAction action = pair.Value == null ? null : pair.Value.ActiveAct;
                if (action != null)
                {
                    if (result == null)
                    {
                        result = action;
                    }
                    else
                    {
                        UEAnimationLayer resultLayer = result.GetHighestLayer();
                        UEAnimationLayer actionLayer = action.GetHighestLayer();
                        if (actionLayer > resultLayer)
                        {
                            result = action;
                        }
                        else if (actionLayer == resultLayer && result.LocalTime > action.LocalTime)
                        {
                            result = action;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Only entity-type loads make the channels replay their cached actions.
        /// </summary>
        internal void OnEntityLoaded(UEEntityMessageParam param)
        {
            if (param.LoadType == UEMODEL_TYPE.ENTITY)
            {
                StartCacheAction();
            }
        }

        public void StartCacheAction()
        {
            foreach (KeyValuePair<UEACTIONLAYER, UEActionChannel> pair in mActionChannelMap)
            {
                pair.Value.StartCacheAction();
            }
        }

        /// <summary>
        /// After this ActionList is null. Methods that read ActionList.Count without a null check
        /// must not run until Load creates a new list.
        /// </summary>
        internal void Destroy()
        {
            mManActionList = null;
            foreach (KeyValuePair<UEACTIONLAYER, UEActionChannel> pair in mActionChannelMap)
            {
                if (pair.Value != null)
                {
                    pair.Value.OnDestroy();
                }
            }
            mActionChannelMap.Clear();
            mStopLayers.Clear();
        }

        /// <summary>
        /// Returns true without playing when the layer is force-stopped, so callers neither destroy
        /// the clone nor report failure.
        /// </summary>
        protected bool PlayChannelAction(UEActionChannel channel, UEEntityAction action, bool restart = false)
        {
            if (channel == null || action == null)
            {
                return false;
            }
            bool stopped = false;
            // TryGetValue leaves stopped as false when the layer has no entry.
            mStopLayers.TryGetValue(channel.Layer, out stopped);
            if (stopped)
            {
                return true;
            }
            return channel.PlayAction(action, restart);
        }

        protected bool QueueChannelAction(UEActionChannel channel, UEEntityAction action)
        {
            if (channel == null || action == null)
            {
                return false;
            }
            return channel.QueueAction(action);
        }

        /// <summary>
        /// Rebuilds the filtered name list and the index map together. Example: [Idle, Run, Attack]
        /// with committed text "at" gives names [Attack] and map {0 → 2}. An empty committed text
        /// keeps every name with an identity map.
        /// </summary>
        public List<string> GetActionNameListByFilter()
        {
            List<string> names = new List<string>();
            if (ActionList == null)
            {
                return names;
            }
            searchIndexToRealIndex.Clear();
            for (int i = 0; i < ActionList.Count; i++)
            {
                // Only the action name is lowercased before the Contains test; the committed
                // search text is used as given.
                if (string.IsNullOrEmpty(mSearchText) || ActionList[i].ActName.ToLower().Contains(mSearchText))
                {
                    names.Add(ActionList[i].ActName);
                    searchIndexToRealIndex[names.Count - 1] = i;
                }
            }
            return names;
        }

        /// <summary>
        /// Commits the pending text. The visible list changes only on the next
        /// GetActionNameListByFilter call.
        /// </summary>
        public void DoSearch()
        {
            mSearchText = mCurSearchText;
        }

        public void SetSearchText(string text)
        {
            mCurSearchText = text;
        }

        public string GetSearchText()
        {
            return mCurSearchText;
        }

        /// <summary>
        /// Rebuilds the map when it is empty, then returns -1 for positions outside it. With the
        /// map above, index 0 gives 2 and index 1 gives -1. A filter with no matches leaves the map
        /// empty, so every call rebuilds it.
        /// </summary>
        public int GetSearchIndexToRealIndex(int index)
        {
            if (searchIndexToRealIndex.Count == 0)
            {
                GetActionNameListByFilter();
            }
            if (index >= 0 && index < searchIndexToRealIndex.Count)
            {
                return searchIndexToRealIndex[index];
            }
            return -1;
        }

        /// <summary>
        /// Sets the owner and attaches a new UEActionAnimation before appending, so each added
        /// action carries the animation component GetAnimLstForAction looks for.
        /// </summary>
        public void AddAction(UEEntityAction action)
        {
            action.Owner = mParent;
            UEActionAnimation anim = new UEActionAnimation();
            action.AddActionComponent(anim);
            ActionList.Add(action);
        }

        /// <summary>
        /// Out-of-range indices are ignored. Clones already running in channels are not touched.
        /// </summary>
        public void RemoveAction(int index)
        {
            if (index >= 0 && index < ActionList.Count)
            {
                ActionList.RemoveAt(index);
            }
        }

        public UEEntityAction GetActionInList(int index)
        {
            if (index >= 0 && index < ActionList.Count)
            {
                return ActionList[index];
            }
            return null;
        }

        /// <summary>
        /// Exact, case-sensitive match that returns the first hit. Later templates with the same
        /// name cannot be reached by name.
        /// </summary>
        protected UEEntityAction GetActionInList(string name)
        {
            for (int i = 0; i < ActionList.Count; i++)
            {
                if (ActionList[i].ActName == name)
                {
                    return ActionList[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Assigns the other manager's list reference, so both managers share one list. AddAction,
        /// RemoveAction, Load and sorting on either one affect both.
        /// </summary>
        internal bool CloneData(UEActionMan man)
        {
            ActionList = man.ActionList;
            return true;
        }

        /// <summary>
        /// Format: an Int32 count followed by that many action records. Templates whose Load fails
        /// are dropped, so the list can end up shorter than count. Any existing entries are cleared
        /// first.
        /// </summary>
        public bool Load(UEBinaryFile fs, uint version)
        {
            if (fs == null || fs.Reader == null)
            {
                return false;
            }
            if (ActionList == null)
            {
                ActionList = new List<UEEntityAction>();
            }
            ActionList.Clear();
            int count = fs.Reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                // Each action is built with default parameters and this manager's parent before
                // reading its own data.
                UEEntityAction action = new UEEntityAction(default(UEActionParam), mParent);
                if (action.Load(fs, version))
                {
                    ActionList.Add(action);
                }
            }
            return true;
        }

        /// <summary>
        /// Writes the same layout Load reads: the count of every entry, then each entry's record in
        /// list order.
        /// </summary>
        public bool Save(UEBinaryFile fs)
        {
            if (fs == null || fs.Writer == null)
            {
                return false;
            }
            int count = ActionList.Count;
            fs.Writer.Write(count);
            for (int i = 0; i < count; i++)
            {
                ActionList[i].Save(fs);
            }
            return true;
        }

        /// <summary>
        /// One try block wraps the whole loop, so an exception from one channel skips the channels
        /// after it for this tick. It is logged with the channel count, model path and entity GUID.
        /// </summary>
        private void UpdateActionChannels()
        {
            try
            {
                foreach (KeyValuePair<UEACTIONLAYER, UEActionChannel> pair in mActionChannelMap)
                {
                    pair.Value.Update();
                }
            }
            catch (Exception ex)
            {
                string modelPath = Parent != null ? Parent.GetModelPath() : string.Empty;
                long guid = 0L;
                if (Parent != null && Parent.Entity != null)
                {
                    guid = Parent.Entity.GUID;
                }
                UELogMan.LogError("UpdateActionChannels: " + mActionChannelMap.Count + " model: " + modelPath + " entity: " + guid, LoggerFile.LF_DEFAULT);
                UELogMan.LogException(ex, LoggerFile.LF_DEFAULT);
            }
        }

        /// <summary>
        /// Descending order: the negated result of IncSortAction.
        /// </summary>
        public static int DecSortAction(UEEntityAction left, UEEntityAction right)
        {
            return -IncSortAction(left, right);
        }

        /// <summary>
        /// Compares names key by key with GetSpellByOneChar. When one name is a prefix of the
        /// other, the shorter one sorts first. Example: "Run" against "Runs" returns -1, and "Run"
        /// against "run" returns 0 because lowercase ASCII letters fold onto uppercase keys.
        /// </summary>
        public static int IncSortAction(UEEntityAction left, UEEntityAction right)
        {
            // A null action or empty name on either side returns 1, placing left after right.
            if (left == null || right == null || string.IsNullOrEmpty(left.ActName) || string.IsNullOrEmpty(right.ActName))
            {
                return 1;
            }
            int leftLen = left.ActName.Length;
            int rightLen = right.ActName.Length;
            int minLen = Math.Min(leftLen, rightLen);
            for (int i = 0; i < minLen; i++)
            {
                int leftSpell = GetSpellByOneChar(left.ActName[i]);
                int rightSpell = GetSpellByOneChar(right.ActName[i]);
                if (leftSpell > rightSpell)
                {
                    return 1;
                }
                if (leftSpell < rightSpell)
                {
                    return -1;
                }
            }
            if (leftLen < rightLen)
            {
                return -1;
            }
            if (leftLen == rightLen)
            {
                return 0;
            }
            return 1;
        }

        /// <summary>
        /// Turns one character into a sort key through the platform's default encoding, so keys can
        /// differ between runtimes. A multi-byte result is matched against the range table and
        /// gives a bucket index plus 200, or 0 if no range matches. A single byte gives its own
        /// value, except that bytes 95 to 122 drop by 32: 'a' (97) gives 65, the same as 'A'.
        /// </summary>
        public static int GetSpellByOneChar(char onechar)
        {
            string text = onechar.ToString();
            byte[] bytes = Encoding.Default.GetBytes(text);
            if (bytes.Length > 1)
            {
                int high = bytes[0];
                int low = bytes[1];
                // Joins the first two bytes big-endian: high byte h and low byte l give h*256+l.
                // Any bytes after the second are ignored.
                int code = (high << 8) + low;
                int[] spellCodes = new int[] { 45217, 45253, 45761, 46318, 46826, 47010, 47297, 47614, 48119, 48119, 49062, 49324, 49896, 50371, 50614, 50622, 50906, 51387, 51446, 52218, 52698, 52698, 52698, 52980, 53689, 54481 };
                // Bucket i covers from spellCodes[i] up to, but not including, the next entry; the
                // last bucket ends at the fixed upper bound. Equal neighbouring entries make empty
                // buckets that can never match.
                for (int i = 0; i < 26; i++)
                {
                    int upper = 55290;
                    if (i != 25)
                    {
                        upper = spellCodes[i + 1];
                    }
                    if (spellCodes[i] <= code && code < upper)
                    {
                        return i + 200;
                    }
                }
                return 0;
            }
            if (bytes[0] > 94 && bytes[0] < 123)
            {
                return bytes[0] - 32;
            }
            return bytes[0];
        }
    }
}
