/// <summary>
/// Bits of a league's status: being dismissed (until recovered or gone).
/// </summary>
public enum LEAGUE_ATTRIBUTE : uint
{
    LATTR_DISMISSING = 1u << 0,
}
