namespace BelraVex
{
    /// <summary>
    /// Priority of a pooled resource name.
    /// </summary>
    public enum RES_POOL_PRIORITY
    {
        LOW,
    }
}
