/// <summary>
/// Config data for a mine: home type, gather stop distance, tasks, action and progress text.
/// </summary>
public class MINE_CONFIG : DATA_BASE
{
    public int home_type;
    public float stop_gather_dist;
    public int taskID;
    public int taskID2;
    public string player_action;
    public uint progress_text_id;
}
