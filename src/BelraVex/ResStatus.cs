namespace BelraVex
{
    /// <summary>
    /// Whether an entity's resources are ready.
    /// </summary>
    public enum ResStatus
    {
        NONE,
        LOADING,
        OK,
        FAILED,
    }
}
