/// <summary>
/// Config data for a mount: its model, its stage addon packages, and the mounts, items, servants
/// and task completions needed to unlock it.
/// </summary>
public class MOUNT_CONFIG : DATA_BASE
{
    public uint file_model;
    public int link_limit;
    public int stand_type;
    public int activate_effect_stage;
    public uint[] stage_addon_package_ids;
    public uint unlock_req_mount_num;
    /// <summary>
    /// Each nested class is one entry of an unlock list. The three lists sit beside the counted
    /// requirement unlock_req_mount_num and the two pairs of task id and finish times.
    /// </summary>
    public UNLOCK_MOUNT[] unlock_mounts;
    public UNLOCK_REQ_ITEM[] unlock_req_item;
    public UNLOCK_REQ_SERVANT[] unlock_req_servant;
    public uint unlock_req_mount_task_id1;
    public uint unlock_req_mount_task_finish_times1;
    public uint unlock_req_mount_task_id2;
    public uint unlock_req_mount_task_finish_times2;
    public uint time_limit_active_task_tid;

    public class UNLOCK_MOUNT
    {
        public int id;
        public int status;
    }

    public class UNLOCK_REQ_ITEM
    {
        public uint unlock_req_item_tid;
        public uint unlock_req_item_num;
    }

    public class UNLOCK_REQ_SERVANT
    {
        public uint unlock_req_servant_tid;
        public uint unlock_req_servant_level;
        public uint unlock_req_servant_star;
    }
}
