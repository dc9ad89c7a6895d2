/// <summary>
/// Quenching cost: a fee, a consumed item and its count, and a point count.
/// </summary>
public class WING_QUENCHING_CONFIG : DATA_BASE
{
    public int fee;
    public int consumeItemTid;
    public int consumeItemNum;
    public int quench_point_count;
}
