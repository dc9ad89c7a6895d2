namespace BelraVex
{
    /// <summary>
    /// Load steps of one model part.
    /// </summary>
    public enum MODEL_PART_LOAD_STATE
    {
        NONE,
        LOADING_DATA,
        LOADING_DATA_FAILED,
        LOADING,
        LOADING_SUCCED,
        LOADING_FAILED,
    }
}
