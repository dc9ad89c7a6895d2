/*
 * Names mid and pid as longs, then use_time_in_sec as a float, in that order; the float allows
 * fractional durations such as 1.5 seconds.
 */
using LANRAREL.Common;

public class UEGSS2CPlayerGatherOpStart : UEGSCmd
{
    public long mid;
    public long pid;
    public float use_time_in_sec;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(mid);
        os.marshal(pid);
        os.marshal(use_time_in_sec);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        mid = os.unmarshal_long();
        pid = os.unmarshal_long();
        use_time_in_sec = os.unmarshal_float();
    }
}
