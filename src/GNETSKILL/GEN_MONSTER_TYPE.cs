/*
 * GEN_MONSTER_TYPE declares no named values; only the default 0 exists.
 */
namespace GNETSKILL
{
    public enum GEN_MONSTER_TYPE
    {
    }
}
