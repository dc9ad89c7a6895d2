namespace BelraVex
{
    /// <summary>
    /// State of one bundle, asset or download load.
    /// </summary>
    public enum LoadState
    {
        None,
        Wait,
        Loading,
        Done,
        Delete,
        Dead,
    }
}
