/// <summary>
/// Load states of a server link, numbered 0 to 3: init, loading, finished or error.
/// </summary>
public enum SERVER_LINK_LOAD_TYPE
{
    INIT,
    LOADING,
    FINISHED,
    ERROR,
}
