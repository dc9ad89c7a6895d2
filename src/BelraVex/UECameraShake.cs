using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// Shakes the camera about its rig for a period: an offset along OneSide that swings both ways
    /// and decays, plus a random wobble of up to WeakValue.
    /// </summary>
    public class UECameraShake
    {
        private float mPeriod;
        private float mTime;
        private Vector3 mOneSide;
        private Vector3 mWeak;

        public bool Enable { get; private set; }

        /// <summary>
        /// A period of 0 stops the shake.
        /// </summary>
        public void Begin(uint periodms, Vector3 oneside, Vector3 weak)
        {
            mPeriod = periodms / 1000.0f;
            mTime = 0.0f;
            mOneSide = oneside;
            mWeak = weak;
            Enable = mPeriod > 0.0f;
        }

        /// <summary>
        /// The offset for this frame; zero once the period is over.
        /// </summary>
        public Vector3 Update(float deltatime)
        {
            if (!Enable)
            {
                return Vector3.zero;
            }
            mTime += deltatime;
            if (mTime >= mPeriod)
            {
                Enable = false;
                return Vector3.zero;
            }
            float fade = 1.0f - mTime / mPeriod;
            float swing = Mathf.Sin(mTime * 40.0f);
            Vector3 wobble = new Vector3(Random.Range(-mWeak.x, mWeak.x), Random.Range(-mWeak.y, mWeak.y), Random.Range(-mWeak.z, mWeak.z));
            return (mOneSide * swing + wobble) * fade;
        }
    }
}
