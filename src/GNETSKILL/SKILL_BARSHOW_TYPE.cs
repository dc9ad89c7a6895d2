/*
 * Skill bar show types; only BAR_SHOW_CHANNEL, valued 1, is named.
 */
namespace GNETSKILL
{
    public enum SKILL_BARSHOW_TYPE
    {
        BAR_SHOW_CHANNEL = 1,
    }
}
