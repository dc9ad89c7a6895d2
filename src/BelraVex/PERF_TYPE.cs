namespace BelraVex
{
    /// <summary>
    /// Load-time categories of the performance log.
    /// </summary>
    public enum PERF_TYPE
    {
        PERF_RD_ESWORLD,
        PERF_ELSET_PLAYER,
        PERF_NPCT_MODEL,
    }
}
