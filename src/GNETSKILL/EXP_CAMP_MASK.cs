/*
 * EXP_CAMP_MASK declares no named values, so only its default 0 exists.
 */
namespace GNETSKILL
{
    public enum EXP_CAMP_MASK
    {
    }
}
