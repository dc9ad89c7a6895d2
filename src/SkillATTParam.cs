using UnityEngine;

/// <summary>
/// The target of a skill's attack action: its entity and the position struck.
/// </summary>
public class SkillATTParam
{
    public BelraVex.UEEntity target;
    public Vector3 targetPos;

    public SkillATTParam(BelraVex.UEEntity target, Vector3 targetPos)
    {
        this.target = target;
        this.targetPos = targetPos;
    }

    public long GetTargetID()
    {
        return target == null ? 0 : target.ID;
    }
}
