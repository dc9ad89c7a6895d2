/*
 * MONSTER_CAMP_TYPE declares no named values; only the default 0 exists.
 */
namespace GNETSKILL
{
    public enum MONSTER_CAMP_TYPE
    {
    }
}
