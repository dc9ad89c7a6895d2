/// <summary>
/// Dynamic instance template: instance id, type, difficulty, duration in seconds, maximum reborns,
/// a required item with its count, and evaluation entries of a type and parameter;
/// InstanceStarEvaType lists types 1 to 3.
/// </summary>
public class DYNAMIC_INSTANCE_CONFIG : DATA_BASE
{
    public int id_instance;
    public int type;
    public int difficulty;
    public int last_seconds;
    public int reborn_times_max;
    public ITEM_NUM premise_item;
    public EvaEntry[] eva_entry;

    public enum InstanceStarEvaType
    {
        INSTANCE_STAR_EVA_TIME_LIMIT = 1,
        INSTANCE_STAR_EVA_DYING_TIMES = 2,
        INSTANCE_STAR_EVA_HURT = 3,
    }

    public class ITEM_NUM
    {
        public int id;
        public int count;
    }

    public struct EvaEntry
    {
        public int eva_type;
        public int eva_param;
    }
}
