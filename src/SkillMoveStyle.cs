public enum SkillMoveStyle
{
    /// <summary>
    /// Only NONE = 0, which is also the value of an unset field.
    /// </summary>
    NONE = 0,
}
