/*
 * Indices 0 to 3 of perform data: force direction, judge mask, cancel and split number.
 */
namespace GNETSKILL
{
    public enum PERFORM_DATA_INDEX
    {
        PERFORM_FORCEINDEX_DIR = 0,
        PERFORM_JUDGEMASK_DATA = 1,
        PERFORM_CANCEL_DATA = 2,
        PERFORM_SPLITNUM_DATA = 3,
    }
}
