/*
 * Carries tid as a long followed by type, mountID and active as ints; UnMarshalBody mirrors the
 * order of MarshalBody exactly, so the long must stay first on both sides.
 */
using LANRAREL.Common;

public class UEGSS2CMountRide : UEGSCmd
{
    public long tid;
    public int type;
    public int mountID;
    public int active;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(tid);
        os.marshal(type);
        os.marshal(mountID);
        os.marshal(active);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        tid = os.unmarshal_long();
        type = os.unmarshal_int();
        mountID = os.unmarshal_int();
        active = os.unmarshal_int();
    }
}
