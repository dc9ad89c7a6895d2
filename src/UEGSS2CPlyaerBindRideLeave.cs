/*
 * Sends leader and member_id as longs followed by bind_pos as an int. This is the same layout as
 * the join message, and reading mirrors the write order.
 */
using LANRAREL.Common;

public class UEGSS2CPlyaerBindRideLeave : UEGSCmd
{
    public long leader;
    public long member_id;
    public int bind_pos;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(leader);
        os.marshal(member_id);
        os.marshal(bind_pos);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        leader = os.unmarshal_long();
        member_id = os.unmarshal_long();
        bind_pos = os.unmarshal_int();
    }
}
