namespace BelraVex
{
    /// <summary>
    /// Resource tier of the device; it decides which cached assets a release keeps.
    /// </summary>
    public enum RESOURCE_LOADING_LEVEL
    {
        SLOW,
        NORMAL,
        HIGH,
        RESOURCES,
    }
}
