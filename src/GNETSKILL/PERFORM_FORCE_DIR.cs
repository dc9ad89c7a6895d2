/*
 * PERFORM_FORCE_DIR declares no named values, so only its default 0 exists.
 */
namespace GNETSKILL
{
    public enum PERFORM_FORCE_DIR
    {
    }
}
