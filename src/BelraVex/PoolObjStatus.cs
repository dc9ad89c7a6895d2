namespace BelraVex
{
    /// <summary>
    /// State of a pooled resource.
    /// </summary>
    public enum PoolObjStatus
    {
        NONE,
        IDLE,
        BUSY,
        DEL,
    }
}
