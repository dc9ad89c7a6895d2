namespace BelraVex
{
    /// <summary>
    /// Animation layers, lowest first; an action on a higher layer wins the entity's pose.
    /// </summary>
    public enum UEAnimationLayer
    {
        STANDBY,
        MOVE,
        SKILL,
        DEATH,
    }
}
