/// <summary>
/// Server status values: normal is 0, hot is 1 and maintain is 2.
/// </summary>
public enum SERVER_STATE
{
    NORMAL = 0,
    HOT = 1,
    MAINTAIN = 2,
}
