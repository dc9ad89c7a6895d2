/*
 * Perform classes: pray, charge, cycle and sub-object (1 to 4), with invalid at -1.
 */
namespace GNETSKILL
{
    public enum PERFORM_CLASS
    {
        PERFORM_TYPE_INVALID = -1,
        PERFORM_TYPE_PRAY = 1,
        PERFORM_TYPE_CHARGE = 2,
        PERFORM_TYPE_CYCLE = 3,
        PERFORM_TYPE_SUBOBJ = 4,
    }
}
