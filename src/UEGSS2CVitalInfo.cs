/*
 * Four ints travel in the order reason, vital, times_today, delta. Both methods must keep this
 * order.
 */
using LANRAREL.Common;

public class UEGSS2CVitalInfo : UEGSCmd
{
    public int reason;
    public int vital;
    public int times_today;
    public int delta;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(reason);
        os.marshal(vital);
        os.marshal(times_today);
        os.marshal(delta);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        reason = os.unmarshal_int();
        vital = os.unmarshal_int();
        times_today = os.unmarshal_int();
        delta = os.unmarshal_int();
    }
}
