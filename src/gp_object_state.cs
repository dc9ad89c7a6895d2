/// <summary>
/// The bits of an object's state mask as the game server sends them.
/// </summary>
public static class gp_object_state
{
    public const ulong G_STATE_DEAD = 1ul << 0;
    public const ulong G_STATE_DYING = 1ul << 1;
    public const ulong G_STATE_FLOATTING = 1ul << 2;
    public const ulong G_STATE_STEALTH = 1ul << 3;
    public const ulong G_STATE_INVADER = 1ul << 4;
    public const ulong G_STATE_LEAGUE_WAR = 1ul << 5;
    public const ulong G_STATE_PATHMOVING = 1ul << 6;
    public const ulong G_STATE_CHANGED_SHAPE = 1ul << 7;
    public const ulong G_STATE_UNTOUCHABLE = 1ul << 51;
}
