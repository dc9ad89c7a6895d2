/*
 * Skill select modes 0 to 4: none, target, target at begin, stick and sub-object.
 */
namespace GNETSKILL
{
    public enum SKILL_SELECT_TYPE
    {
        SELECT_NONE = 0,
        SELECT_TARGET = 1,
        SELECT_TARGET_BEGIN = 2,
        SELECT_STICK = 3,
        SELECT_SUBOBJECT = 4,
    }
}
