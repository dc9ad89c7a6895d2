namespace BelraVex
{
    /// <summary>
    /// Unload policy of a bundle.
    /// </summary>
    public enum BUNDLE_STATE
    {
        NORMAL,
        NOT_UNLOAD_DEPENDENT_PACKAGE,
        NOT_UNLOAD_AND_LOADASSET_DEPENDENT_PACKAGE,
    }
}
