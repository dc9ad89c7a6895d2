/// <summary>
/// Wing configuration: its model and its show, hide and fade timings, what unlocks it (a level, a
/// preceding id, a task and its count), its upgrade and quenching template ids, and the tasks for
/// timed activation.
/// </summary>
public class WING_CONFIG : DATA_BASE
{
    public uint file_model;
    public uint show_time;
    public uint hide_time;
    public uint fadeIn_time;
    public uint fadeOut_time;
    public uint unlock_level;
    public uint unlock_front_id;
    public uint unlock_task_id;
    public uint unlock_task_cnt;
    public uint upgrade_tid;
    public uint quenching_tid;
    public TIME_LIMIT_ACTIVE[] time_limit_active;

    public class TIME_LIMIT_ACTIVE
    {
        public uint time_limit_active_task_tid;
        public uint time_limit_active_task_cnt;
    }
}
