namespace BelraVex
{
    /// <summary>
    /// Whether an asset or bundle is loaded across frames or at once.
    /// </summary>
    public enum LOAD_ASYNC
    {
        ASYNC,
        SYNC,
    }
}
