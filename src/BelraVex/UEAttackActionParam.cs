using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// One play of an attack file: who casts it on whom, and which of its effects show.
    /// </summary>
    public class UEAttackActionParam
    {
        public UEAttackActionParam()
        {
            EffectLv = EffectLV.NORMAL;
            StayType = ASSET_STAY_TYPE.USE_LIFE;
            Priority = LOADPRIORITY.NORMAL;
        }

        public string AttName { get; set; }

        public long CastEntityID { get; set; }

        public long TargetEntityID { get; set; }

        public Vector3 TargetPos { get; set; }

        public Vector3 BeginTargetPos { get; set; }

        /// <summary>
        /// Aims at where the target was when the action began instead of where it is.
        /// </summary>
        public bool UsingBeginTargetPos { get; set; }

        public EffectLV EffectLv { get; set; }

        public ASSET_STAY_TYPE StayType { get; set; }

        public LOADPRIORITY Priority { get; set; }

        /// <summary>
        /// Hides the effects on the caster.
        /// </summary>
        public bool HideRoleEffect { get; set; }

        /// <summary>
        /// Hides the effects on the target.
        /// </summary>
        public bool hidehiteffect { get; set; }
    }
}
