/// <summary>
/// Config data holding the task id for a league activity's free-war buff.
/// </summary>
public class LEAGUE_ACTIVITY_CONFIG : DATA_BASE
{
    public int freewar_buff_task_id;
}
