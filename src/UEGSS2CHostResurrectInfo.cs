/*
 * Body is three ints, dead_count, resurrect_delay and instance_reborn_times, written and read back
 * in that order with nothing else in between.
 */
using LANRAREL.Common;

public class UEGSS2CHostResurrectInfo : UEGSCmd
{
    public int dead_count;
    public int resurrect_delay;
    public int instance_reborn_times;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(dead_count);
        os.marshal(resurrect_delay);
        os.marshal(instance_reborn_times);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        dead_count = os.unmarshal_int();
        resurrect_delay = os.unmarshal_int();
        instance_reborn_times = os.unmarshal_int();
    }
}
