// Stands in for the game server: one item in a role's pack or equipment, as the stand-in keeps it.
public class GSItem
{
    public int slot { get; set; }
    public int tid { get; set; }
    public int count { get; set; }
    public int reinforce { get; set; }
    public int recast { get; set; }
    public int[] gems { get; set; }
    // The special addon package and the six prop ratios (null: all 1); a recast waiting for its
    // confirm keeps its rolled ones apart (recast_addon 0: none waits).
    public int addon { get; set; }
    public float[] ratio { get; set; }
    public int recast_addon { get; set; }
    public float[] recast_ratio { get; set; }
}
