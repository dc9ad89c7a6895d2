/// <summary>
/// Config data listing, for each player level entry, the experience that level needs.
/// </summary>
public class PLAYER_LEVELEXP_CONFIG : DATA_BASE
{
    public PLAYER_LEVEL[] player_levels;

    public class PLAYER_LEVEL
    {
        public long need_exp;
    }
}
