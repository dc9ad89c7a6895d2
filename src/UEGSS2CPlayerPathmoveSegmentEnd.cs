/*
 * Sends pid, path_tid and path_segment as a long, a uint and an int. This wire layout is the same
 * as the path-start message, and reading mirrors the write order.
 */
using LANRAREL.Common;

public class UEGSS2CPlayerPathmoveSegmentEnd : UEGSCmd
{
    public long pid;
    public uint path_tid;
    public int path_segment;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(pid);
        os.marshal(path_tid);
        os.marshal(path_segment);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        pid = os.unmarshal_long();
        path_tid = os.unmarshal_uint();
        path_segment = os.unmarshal_int();
    }
}
