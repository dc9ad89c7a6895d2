using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// An effect entity. The effect manager caches and reuses effects; each use of an effect gets
    /// a new use mask by which its user hands it back.
    /// </summary>
    public class UEEffect : UEEntity
    {
        private static long msUseMask = 0;

        public UEEffect()
        {
            ID = GUID;
            EffectLv = EffectLV.NORMAL;
        }

        public UEEffect(string name)
            : this()
        {
            PathName = name;
        }

        public long UseMask { get; private set; }

        public EffectLV EffectLv { get; set; }

        public long AddUseMask()
        {
            UseMask = ++msUseMask;
            return UseMask;
        }

        public void SetStayType(ASSET_STAY_TYPE staytype)
        {
            StayType = staytype;
        }

        /// <summary>
        /// Shows the effect again from its start.
        /// </summary>
        public void Begin()
        {
            Visible = true;
        }

        /// <summary>
        /// Hides the effect and puts it back under parent.
        /// </summary>
        public void Reset(Transform parent)
        {
            Visible = false;
            Parent = parent;
            if (transform != null)
            {
                transform.localPosition = Vector3.zero;
                transform.localRotation = Quaternion.identity;
            }
        }

        public void Destroy()
        {
            OnDestroy();
        }
    }
}
