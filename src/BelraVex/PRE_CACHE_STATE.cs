namespace BelraVex
{
    /// <summary>
    /// State of one scene pre-cache item.
    /// </summary>
    public enum PRE_CACHE_STATE
    {
        INIT_DATA,
        LOADING,
        LOADED,
        FAILED,
    }
}
