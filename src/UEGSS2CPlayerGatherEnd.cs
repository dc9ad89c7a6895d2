/*
 * Carries one long, pid, as the whole body, read back with unmarshal_long.
 */
using LANRAREL.Common;

public class UEGSS2CPlayerGatherEnd : UEGSCmd
{
    public long pid;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(pid);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        pid = os.unmarshal_long();
    }
}
