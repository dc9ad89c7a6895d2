using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// Real-time clock of the root: counts frames and gives the frame rate over the last second.
    /// </summary>
    public class UERealtime
    {
        private float mLastTime = -1.0f;
        private int mFrames;

        public UERealtime()
        {
        }

        public float FPS { get; private set; }

        public void Update()
        {
            float now = Time.realtimeSinceStartup;
            if (mLastTime < 0.0f)
            {
                mLastTime = now;
            }
            mFrames++;
            float elapsed = now - mLastTime;
            if (elapsed >= 1.0f)
            {
                FPS = mFrames / elapsed;
                mFrames = 0;
                mLastTime = now;
            }
        }
    }
}
