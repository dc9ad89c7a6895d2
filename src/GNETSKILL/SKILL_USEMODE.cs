/*
 * Skill use modes; only SKILL_USEMODE_AUTOATTACK, valued 1, is named.
 */
namespace GNETSKILL
{
    public enum SKILL_USEMODE
    {
        SKILL_USEMODE_AUTOATTACK = 1,
    }
}
