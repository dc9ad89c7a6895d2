/*
 * Tracks one named clip of a Unity Animation component. PLAY holds only because a caller set it:
 * GetState drops it to STOP once the Animation is gone or no longer plays the clip. From then it
 * stays STOP until SetState marks it again.
 */
using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// One clip an entity's animation component has played, and whether it still plays.
    /// </summary>
    public class UEAnimationMotion
    {
        public enum MOTION_STATE
        {
            STOP,
            PLAY,
        }

        private Animation mAnimation;
        private MOTION_STATE mState = MOTION_STATE.STOP;

        public UEAnimationMotion(Animation anim, string name)
        {
            mAnimation = anim;
            Name = name;
        }

        public string Name { get; private set; }

        public AnimationState GetAnimState()
        {
            return mAnimation == null ? null : mAnimation[Name];
        }

        public MOTION_STATE GetState()
        {
            if (mState == MOTION_STATE.PLAY && (mAnimation == null || !mAnimation.IsPlaying(Name)))
            {
                mState = MOTION_STATE.STOP;
            }
            return mState;
        }

        public void SetState(MOTION_STATE state)
        {
            mState = state;
        }
    }
}
