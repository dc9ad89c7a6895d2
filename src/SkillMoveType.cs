/// <summary>
/// Has no named entries; an unset field is 0.
/// </summary>
public enum SkillMoveType
{
}
