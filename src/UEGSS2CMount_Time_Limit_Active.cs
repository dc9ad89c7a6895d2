/*
 * Carries an int tid followed by a uint end_time, which UnMarshalBody reads as unsigned to match.
 */
using LANRAREL.Common;

public class UEGSS2CMount_Time_Limit_Active : UEGSCmd
{
    public int tid;
    public uint end_time;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(tid);
        os.marshal(end_time);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        tid = os.unmarshal_int();
        end_time = os.unmarshal_uint();
    }
}
