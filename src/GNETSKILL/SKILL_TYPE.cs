/*
 * Skill types normal, bless, curse and passive; TYPE_COUNT (4) counts them.
 */
namespace GNETSKILL
{
    public enum SKILL_TYPE
    {
        TYPE_NORMAL = 0,
        TYPE_BLESS = 1,
        TYPE_CURSE = 2,
        TYPE_PASSIVE = 3,
        TYPE_COUNT = 4,
    }
}
