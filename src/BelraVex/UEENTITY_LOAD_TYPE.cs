namespace BelraVex
{
    /// <summary>
    /// Load steps of an entity; the NO_WAITING pair loads without holding up the scene.
    /// </summary>
    public enum UEENTITY_LOAD_TYPE
    {
        NONE,
        LOADING,
        NO_WAITING,
        LOADING_NO_WAITING,
    }
}
