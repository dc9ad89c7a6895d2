// Stands in for the game server's record of a task: its state and, for a bounty, its grade and target.
public class GSTask
{
    // UETaskDef.ActiveTask.StateFlag bits.
    public int state { get; set; }
    public uint quality { get; set; }
    public uint target { get; set; }
}
