/*
 * Body is the fatigue value then clear_times, both ints; UnMarshalBody reads them back in the
 * order MarshalBody writes them.
 */
using LANRAREL.Common;

public class UEGSS2CFatigueInfo : UEGSCmd
{
    public int fatigue;
    public int clear_times;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(fatigue);
        os.marshal(clear_times);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        fatigue = os.unmarshal_int();
        clear_times = os.unmarshal_int();
    }
}
