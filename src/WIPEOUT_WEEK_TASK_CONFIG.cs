/// <summary>
/// Weekly wipe-out task configuration, which lists the task ids.
/// </summary>
public class WIPEOUT_WEEK_TASK_CONFIG : DATA_BASE
{
    public TASK_INFO[] taskInfos;

    public class TASK_INFO
    {
        public uint task_id;
    }
}
