namespace BelraVex
{
    /// <summary>
    /// Where assets are read from.
    /// </summary>
    public enum RES_LOAD_TYPE
    {
        RESLOAD_FROM_RESOURCES,
        RESLOAD_FROM_BUNDLE,
        RESLOAD_FROM_RESOURCES_AND_BUNDLE,
    }
}
