/*
 * Skill data type values; only DATA_FLY, valued 1, is named.
 */
namespace GNETSKILL
{
    public enum DATA_TYPE
    {
        DATA_FLY = 1,
    }
}
