/*
 * Sends a long tid followed by a uint wingID. Reading mirrors that order, so both methods must
 * change together.
 */
using LANRAREL.Common;

public class UEGSS2CPlayerWing : UEGSCmd
{
    public long tid;
    public uint wingID;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(tid);
        os.marshal(wingID);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        tid = os.unmarshal_long();
        wingID = os.unmarshal_uint();
    }
}
