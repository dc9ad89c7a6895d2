/*
 * Skill display effects; only the none value, 0, is named.
 */
namespace GNETSKILL
{
    public enum SKILL_DISPLAY_EFFECT
    {
        SKILL_DISPLAY_EFFECT_NONE = 0,
    }
}
