/// <summary>
/// GROWTHY_TYPE declares no named values, leaving only its default 0.
/// </summary>
public enum GROWTHY_TYPE
{
}
