/*
 * Perform damage types; only DAMAGE_NONE, valued 0, is named.
 */
namespace GNETSKILL
{
    public enum PERFORM_DAMAGE_TYPE
    {
        DAMAGE_NONE = 0,
    }
}
