// Stands in for the game server's record of an arena fight: whether the role won, his rank before
// and after it, when it ended, and the role on its other side.
public class GSArenaFight
{
    public bool won { get; set; }
    public int old_rank { get; set; }
    public int new_rank { get; set; }
    public int time { get; set; }
    public long target { get; set; }
}
