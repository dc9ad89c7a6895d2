/*
 * Reads an attack file of timed effects and plays it. LoadDataFromBytes parses version, duration
 * and events, then sorts the events by trigger time. OnLoadData takes either the raw TextAsset or
 * an already parsed UEAttackAction, and resets the clock. Update advances time and spawns each due
 * event's scene effect through ShowEvent. It reports the end once both the duration and the events
 * are used up. Destroy removes the effects it created.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// An attack file: effects shown on the caster and the target over Duration seconds. Loaded
    /// once as a template; each play copies it with its own param.
    /// </summary>
    public class UEAttackAction
    {
        /// <summary>
        /// When copied from a template this is the template's own list object, shared between both
        /// rather than duplicated.
        /// </summary>
        private List<UEAttackActionEvent> mLstEvent = new List<UEAttackActionEvent>();
        /// <summary>
        /// Only effects the scene returned something for; Destroy removes them.
        /// </summary>
        private List<EffectParam> mLstEffect = new List<EffectParam>();
        /// <summary>
        /// Index of the first event not yet shown; every event before it has fired.
        /// </summary>
        private int mNextEvent;
        private float mTime;

        public UEAttackAction(UEAttackActionParam param)
        {
            Param = param;
        }

        public UEAttackActionParam Param { get; private set; }

        public float Duration { get; private set; }

        public bool IsLoaded { get; private set; }

        /// <summary>
        /// Holds a reference on the loaded file, to be given back.
        /// </summary>
        internal bool HoldsAsset { get; private set; }

        /// <summary>
        /// Version, duration, then the events in time order.
        /// </summary>
        public bool LoadDataFromBytes(string name, UnityEngine.Object obj)
        {
            TextAsset asset = obj as TextAsset;
            if (asset == null || asset.bytes == null)
            {
                return false;
            }
            UEBinaryFile fs = new UEBinaryFile();
            if (!fs.OpenRead(asset.bytes))
            {
                fs.Close();
                return false;
            }
            try
            {
                uint version = fs.Reader.ReadUInt32();
                Duration = fs.Reader.ReadSingle();
                int count = fs.Reader.ReadInt32();
                mLstEvent.Clear();
                for (int i = 0; i < count; i++)
                {
                    UEAttackActionEvent evt = new UEAttackActionEvent();
                    evt.Load(fs, version);
                    mLstEvent.Add(evt);
                }
                // Sorting lets Update stop at the first event still in the future. List.Sort is
                // unstable, so events with equal times fire in no set order.
                mLstEvent.Sort(delegate(UEAttackActionEvent l, UEAttackActionEvent r) { return l.TriggerTime.CompareTo(r.TriggerTime); });
                IsLoaded = true;
            }
            catch (Exception e)
            {
                // A short or bad file lands here. Events read before the failure stay in the list,
                // but the action reports not loaded.
                UELogMan.LogException(e);
                IsLoaded = false;
            }
            fs.Close();
            return IsLoaded;
        }

        /// <summary>
        /// Takes the loaded file, a parsed template or the raw asset, and starts from time 0.
        /// </summary>
        internal void OnLoadData(string name, object obj)
        {
            // Any non-null result counts as a held reference, which UEAttackActionMan's Release
            // gives back.
            HoldsAsset = obj != null;
            UEAttackAction template = obj as UEAttackAction;
            if (template != null)
            {
                Duration = template.Duration;
                mLstEvent = template.mLstEvent;
                IsLoaded = true;
            }
            else if (!LoadDataFromBytes(name, obj as UnityEngine.Object))
            {
                // Still marked loaded with no duration. For example, with obj null there are no
                // events and Duration is 0, so the first Update returns false and the manager
                // removes the action.
                UELogMan.LogError("load attack action error: " + name);
                Duration = 0.0f;
                IsLoaded = true;
            }
            // Time counts from when the data arrived, not from when the action was added.
            mTime = 0.0f;
            mNextEvent = 0;
        }

        /// <summary>
        /// Shows the events whose time has come; false once the action is over.
        /// </summary>
        public bool Update(float deltatime)
        {
            // Until data arrives, the clock does not run and the action is kept alive.
            if (!IsLoaded)
            {
                return true;
            }
            mTime += deltatime;
            // Example: events at 0.1 and 0.3 s, and mTime jumps from 0 to 0.35 in one frame. Both
            // fire in this call, in order.
            while (mNextEvent < mLstEvent.Count && mLstEvent[mNextEvent].TriggerTime <= mTime)
            {
                ShowEvent(mLstEvent[mNextEvent]);
                mNextEvent++;
            }
            // Example: Duration 1.0, mTime 1.02, all events shown gives false. An event placed
            // after Duration keeps the action alive until it fires.
            return mTime < Duration || mNextEvent < mLstEvent.Count;
        }

        private void ShowEvent(UEAttackActionEvent evt)
        {
            // OnTarget picks which flag hides the effect: hidehiteffect for target effects,
            // HideRoleEffect for caster ones.
            if (string.IsNullOrEmpty(evt.EffectName) || (evt.OnTarget ? Param.hidehiteffect : Param.HideRoleEffect))
            {
                return;
            }
            Vector3 pos = Vector3.zero;
            if (evt.OnTarget)
            {
                Vector3 def = Param.UsingBeginTargetPos ? Param.BeginTargetPos : Param.TargetPos;
                // With UsingBeginTargetPos the stored start position is used and the target is not
                // looked up. Otherwise the live hang point is used, falling back to TargetPos when
                // the target entity is gone.
                if (Param.UsingBeginTargetPos || !UEAttackActionEvent.GetPositionByID(Param.TargetEntityID, ref pos, def, evt.HangPoint))
                {
                    pos = def;
                }
            }
            else
            {
                // A caster effect falls back to the world origin when the caster is gone.
                UEAttackActionEvent.GetPositionByID(Param.CastEntityID, ref pos, Vector3.zero, evt.HangPoint);
            }
            EffectParam effect = new EffectParam();
            effect.Name = evt.EffectName;
            effect.EffectLv = Param.EffectLv;
            effect.StayType = Param.StayType;
            effect.Position = pos;
            if (UEScene.AddSceneEffect(effect) != null)
            {
                mLstEffect.Add(effect);
            }
        }

        /// <summary>
        /// Removes spawned effects only; releasing the file is left to UEAttackActionMan.
        /// </summary>
        public void Destroy()
        {
            for (int i = 0; i < mLstEffect.Count; i++)
            {
                UEScene.RemoveSceneEffect(mLstEffect[i].Effect);
            }
            mLstEffect.Clear();
        }
    }
}
