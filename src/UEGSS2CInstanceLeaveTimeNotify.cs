/*
 * Body is countdown_time then reason, two ints, read back by UnMarshalBody in the order
 * MarshalBody writes them.
 */
using LANRAREL.Common;

public class UEGSS2CInstanceLeaveTimeNotify : UEGSCmd
{
    public int countdown_time;
    public int reason;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(countdown_time);
        os.marshal(reason);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        countdown_time = os.unmarshal_int();
        reason = os.unmarshal_int();
    }
}
