/*
 * Sends result as an int, who as a long and tid as a uint; UnMarshalBody reads each with the
 * matching type in that order.
 */
using LANRAREL.Common;

public class UEGSS2CInstanceCreateResult : UEGSCmd
{
    public int result;
    public long who;
    public uint tid;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(result);
        os.marshal(who);
        os.marshal(tid);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        result = os.unmarshal_int();
        who = os.unmarshal_long();
        tid = os.unmarshal_uint();
    }
}
