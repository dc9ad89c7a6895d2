/// <summary>
/// Ping hint states: NONE is zero and HINTED is one.
/// </summary>
public enum PING_HINT_STATE
{
    NONE = 0,
    HINTED,
}
