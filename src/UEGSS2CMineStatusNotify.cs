/*
 * Carries mid as a long, status as an int and pid as a long; the int sits between the two longs on
 * both sides.
 */
using LANRAREL.Common;

public class UEGSS2CMineStatusNotify : UEGSCmd
{
    public long mid;
    public int status;
    public long pid;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(mid);
        os.marshal(status);
        os.marshal(pid);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        mid = os.unmarshal_long();
        status = os.unmarshal_int();
        pid = os.unmarshal_long();
    }
}
