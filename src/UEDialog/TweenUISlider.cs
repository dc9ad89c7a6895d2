/*
 * Drives a UISlider on the same object from a tween: each OnUpdate lerps between from and to by
 * the tween factor and writes the result through value. With from 0, to 1 and factor 0.25, the
 * slider is set to 0.25.
 */
using UnityEngine;

namespace UEDialog
{
    /// <summary>
    /// Tweens the value of the UISlider on its object from one value to another.
    /// </summary>
    public class TweenUISlider : UITweener
    {
        public float from = 0f;
        public float to = 1f;

        private UISlider mSlider;

        public float value
        {
            get { return GetSlider() != null ? mSlider.value : 0f; }
            set
            {
                if (GetSlider() != null)
                {
                    mSlider.value = value;
                }
            }
        }

        /// <summary>
        /// Looks up the slider on first use and caches it; while none is found, value reads 0 and
        /// writes are dropped.
        /// </summary>
        private UISlider GetSlider()
        {
            if (mSlider == null)
            {
                mSlider = GetComponent<UISlider>();
            }
            return mSlider;
        }

        protected override void OnUpdate(float factor)
        {
            value = Mathf.Lerp(from, to, factor);
        }
    }
}
