/// <summary>
/// The bits of an object's state mask as the game server sends them: those the game sets
/// or reads itself (changed shape 1 in UEElsePlayer, stealth 3 in UENPC; invade 6, league war 23,
/// dying 32, floating 33, path move 39 in UEGSCmdPlayer).
/// </summary>
public static class gp_object_state
{
    public const ulong G_STATE_DEAD = 1ul << 0;
    public const ulong G_STATE_CHANGED_SHAPE = 1ul << 1;
    public const ulong G_STATE_STEALTH = 1ul << 3;
    public const ulong G_STATE_INVADER = 1ul << 6;
    public const ulong G_STATE_LEAGUE_WAR = 1ul << 23;
    public const ulong G_STATE_DYING = 1ul << 32;
    public const ulong G_STATE_FLOATTING = 1ul << 33;
    public const ulong G_STATE_PATHMOVING = 1ul << 39;
    public const ulong G_STATE_UNTOUCHABLE = 1ul << 51;
}
