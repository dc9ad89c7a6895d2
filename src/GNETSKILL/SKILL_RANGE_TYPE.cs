/*
 * Skill range origins: owner 0, self point 1, target point 2; -1 is invalid.
 */
namespace GNETSKILL
{
    public enum SKILL_RANGE_TYPE
    {
        RANGE_INVALID = -1,
        RANGE_OWNER = 0,
        RANGE_SELF_POINT = 1,
        RANGE_TARGET_POINT = 2,
    }
}
