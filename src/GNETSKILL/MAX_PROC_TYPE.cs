/*
 * MAX_PROC_TYPE declares no named values, leaving only its default 0.
 */
namespace GNETSKILL
{
    public enum MAX_PROC_TYPE
    {
    }
}
