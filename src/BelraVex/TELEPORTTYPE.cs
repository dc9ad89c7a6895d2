namespace BelraVex
{
    /// <summary>
    /// Where a region's teleport event sends the host.
    /// </summary>
    public enum TELEPORTTYPE
    {
        TELEPORTTYPE_NORMAL,
        TELEPORTTYPE_HOME,
    }
}
