/// <summary>
/// Three login kinds, numbered from 0 in declaration order: GUEST, LINE and GOOGLEPLAY.
/// </summary>
public enum SOUTHEAST_LOGIN_TYPE
{
    GUEST,
    LINE,
    GOOGLEPLAY,
}
