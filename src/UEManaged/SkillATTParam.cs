using UnityEngine;

namespace UEManaged
{
    /// <summary>
    /// The host's name for a skill's attack target (entity and position struck).
    /// </summary>
    public class SkillATTParam : global::SkillATTParam
    {
        public SkillATTParam(BelraVex.UEEntity target, Vector3 targetPos) : base(target, targetPos)
        {
        }
    }
}
