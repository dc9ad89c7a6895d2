/// <summary>
/// Two outcome codes: ERR_SUCCESS is 0, and ERR_COMMON follows as 1.
/// </summary>
public enum ItemUseError
{
    ERR_SUCCESS = 0,
    ERR_COMMON,
}
