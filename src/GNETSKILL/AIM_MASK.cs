/*
 * Skill aim mask values; only AIMMASK_COMMON, valued 0, is named.
 */
namespace GNETSKILL
{
    public enum AIM_MASK
    {
        AIMMASK_COMMON = 0,
    }
}
