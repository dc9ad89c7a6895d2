namespace BelraVex
{
    /// <summary>
    /// Load priority; a higher value loads first.
    /// </summary>
    public enum LOADPRIORITY
    {
        NORMAL = 1,
        HIGH,
        HIGHEST,
    }
}
