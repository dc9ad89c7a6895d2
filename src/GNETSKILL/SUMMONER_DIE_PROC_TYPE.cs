/*
 * SUMMONER_DIE_PROC_TYPE declares no named values; only its default 0 exists.
 */
namespace GNETSKILL
{
    public enum SUMMONER_DIE_PROC_TYPE
    {
    }
}
