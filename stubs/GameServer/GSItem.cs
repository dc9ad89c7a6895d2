// Stands in for the game server: one item in a role's pack or equipment, as the stand-in keeps it.
public class GSItem
{
    public int slot { get; set; }
    public int tid { get; set; }
    public int count { get; set; }
    public int reinforce { get; set; }
    public int recast { get; set; }
    public int[] gems { get; set; }
}
