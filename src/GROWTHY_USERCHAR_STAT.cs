/// <summary>
/// GROWTHY character states: OWN 0 and DELETE 1.
/// </summary>
public enum GROWTHY_USERCHAR_STAT
{
    OWN = 0,
    DELETE = 1,
}
