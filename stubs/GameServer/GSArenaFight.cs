// Stands in for the game server's record of an arena fight: whether the role won, his rank before
// and after it, and when it ended.
public class GSArenaFight
{
    public bool won { get; set; }
    public int old_rank { get; set; }
    public int new_rank { get; set; }
    public int time { get; set; }
}
