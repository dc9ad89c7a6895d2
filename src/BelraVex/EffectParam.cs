using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// An effect to show: what, where, at which detail, and who may release it.
    /// </summary>
    public class EffectParam
    {
        public EffectParam()
        {
            EffectLv = EffectLV.NORMAL;
            StayType = ASSET_STAY_TYPE.USE_LIFE;
            Rotation = Quaternion.identity;
            Position = Vector3.zero;
            BindPoint = string.Empty;
            CanRelease = true;
            FollowBindPoint = true;
        }

        public string Name { get; set; }

        public EffectLV EffectLv { get; set; }

        public ASSET_STAY_TYPE StayType { get; set; }

        /// <summary>
        /// The effect system may take the effect back to its cache; false leaves it to the owner.
        /// </summary>
        public bool CanRelease { get; set; }

        public Vector3 Position { get; set; }

        public Quaternion Rotation { get; set; }

        public string BindPoint { get; set; }

        public Transform BindTransform { get; set; }

        /// <summary>
        /// The effect moves with its bind point; otherwise it stays where the point was.
        /// </summary>
        public bool FollowBindPoint { get; set; }

        public UEEffect Effect { get; set; }

        /// <summary>
        /// Whether the effect may stay behind, handed back to the effect pool, when its action
        /// ends; an effect the action destroys may not.
        /// </summary>
        public bool CanLeave(bool destroybyaction)
        {
            return !destroybyaction && CanRelease && Effect != null;
        }

        public void SetEffectParentToEffectPool()
        {
            if (Effect != null && BelraVexRoot.EffectMan != null)
            {
                BelraVexRoot.EffectMan.CacheEffect(Effect.PathName, Effect.UseMask);
            }
        }

        /// <summary>
        /// Gives the effect back to the effect manager, which keeps it for reuse.
        /// </summary>
        public void Destroy()
        {
            if (Effect == null)
            {
                return;
            }
            if (BelraVexRoot.EffectMan != null)
            {
                BelraVexRoot.EffectMan.CacheEffect(Effect.PathName, Effect.UseMask);
            }
            else
            {
                Effect.Destroy();
            }
            Effect = null;
        }
    }
}
