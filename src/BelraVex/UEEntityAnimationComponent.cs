/*
 * Looks up the Animation on the entity's GameObject, or else the first one in its children, on
 * every play or query, and drives clips through it. Plain playback takes a clip name and a
 * PlayMode. Action playback sets the wrap mode, speed and normalized start on the clip's
 * AnimationState, then plays the clip with StopSameLayer. Each play or stop records a
 * UEAnimationMotion for the clip name and updates CurAnimName. A missing entity, GameObject,
 * Animation or clip makes the calls return false or 0.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// Plays the clips of the entity's Animation: plain clips by name and action clips with the
    /// speed, length and start an action asks for.
    /// </summary>
    public class UEEntityAnimationComponent : UEEntityComponent
    {
        /// <summary>
        /// One motion per clip name, made on the first play or stop and kept afterwards; nothing
        /// here removes entries.
        /// </summary>
        private Dictionary<string, UEAnimationMotion> mAnimMotion = new Dictionary<string, UEAnimationMotion>();

        public string CurAnimName { get; private set; }

        /// <summary>
        /// The clips played so far, by name.
        /// </summary>
        public Dictionary<string, UEAnimationMotion> AnimMotion { get { return mAnimMotion; } }

        private void SetMotion(Animation anim, string clipname, UEAnimationMotion.MOTION_STATE state)
        {
            UEAnimationMotion motion;
            if (!mAnimMotion.TryGetValue(clipname, out motion))
            {
                // The motion is bound to the Animation found at the time of this first call.
                motion = new UEAnimationMotion(anim, clipname);
                mAnimMotion.Add(clipname, motion);
            }
            motion.SetState(state);
        }

        private Animation GetAnimation()
        {
            if (Entity == null || Entity.GameObject == null)
            {
                return null;
            }
            // The component is looked up on each call rather than cached, so a changed model is
            // found on the next call.
            Animation anim = Entity.GameObject.GetComponent<Animation>();
            if (anim == null)
            {
                anim = Entity.GameObject.GetComponentInChildren<Animation>();
            }
            return anim;
        }

        public bool PlayAnimation(string clipname, PlayMode mode)
        {
            Animation anim = GetAnimation();
            if (anim == null || string.IsNullOrEmpty(clipname))
            {
                return false;
            }
            // CurAnimName and the motion are set before Play, so they name the clip even when
            // anim.Play returns false.
            CurAnimName = clipname;
            SetMotion(anim, clipname, UEAnimationMotion.MOTION_STATE.PLAY);
            return anim.Play(clipname, mode);
        }

        public bool StopAnimation(string clipname)
        {
            Animation anim = GetAnimation();
            if (anim == null)
            {
                return false;
            }
            // STOP is recorded even for a clip that was not playing. CurAnimName is cleared only
            // when it named this clip.
            anim.Stop(clipname);
            SetMotion(anim, clipname, UEAnimationMotion.MOTION_STATE.STOP);
            if (CurAnimName == clipname)
            {
                CurAnimName = null;
            }
            return true;
        }

        internal bool PlayActionAnimation(UEAnimationParam param)
        {
            Animation anim = GetAnimation();
            if (anim == null || param == null)
            {
                return false;
            }
            AnimationState state = anim[param.AnimName];
            if (state == null)
            {
                return false;
            }
            state.wrapMode = param.IsLoop ? WrapMode.Loop : WrapMode.Once;
            // Speed goes back to 1 first so an earlier action's speed does not carry over. A
            // positive PlaySpeed wins; otherwise a positive PlayTime stretches the clip to fit, so
            // a 2 s clip with PlayTime 4 gets speed 0.5.
            state.speed = 1.0f;
            if (param.PlaySpeed > 0.0f)
            {
                state.speed = param.PlaySpeed;
            }
            else if (param.PlayTime > 0.0f && state.length > 0.0f)
            {
                state.speed = state.length / param.PlayTime;
            }
            // Cliptime is taken as the fraction of the clip's length to start from.
            state.normalizedTime = param.Cliptime;
            CurAnimName = param.AnimName;
            SetMotion(anim, param.AnimName, UEAnimationMotion.MOTION_STATE.PLAY);
            // StopSameLayer stops the other clips on the same layer before this one plays.
            return anim.Play(param.AnimName, PlayMode.StopSameLayer);
        }

        /// <summary>
        /// Plays the clip again from where the action's timeline is.
        /// </summary>
        internal bool SynchronousMotion(UEAnimationParam param)
        {
            // Resyncing replays the clip with the same wrap, speed and start rules as
            // PlayActionAnimation.
            return PlayActionAnimation(param);
        }

        public float GetAnimLength(string animname)
        {
            Animation anim = GetAnimation();
            AnimationState state = anim == null ? null : anim[animname];
            // Returns 0 when there is no Animation or no clip with that name.
            return state == null ? 0.0f : state.length;
        }

        public bool IsAnimLoop(string animname)
        {
            Animation anim = GetAnimation();
            AnimationState state = anim == null ? null : anim[animname];
            return state != null && state.wrapMode == WrapMode.Loop;
        }
    }
}
