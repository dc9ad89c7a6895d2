/// <summary>
/// Event handler results, from NORESPONSE (0) through EVENTINVALID (3).
/// </summary>
public enum EVENT_RET
{
    NORESPONSE = 0,
    PROCESSED = 1,
    HANDLED = 2,
    EVENTINVALID = 3,
}
