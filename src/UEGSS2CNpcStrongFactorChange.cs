/*
 * Carries nid as a long, strong_factor as a float and time_cnt as a uint, read back in write order
 * with the matching typed unmarshal call for each.
 */
using LANRAREL.Common;

public class UEGSS2CNpcStrongFactorChange : UEGSCmd
{
    public long nid;
    public float strong_factor;
    public uint time_cnt;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(nid);
        os.marshal(strong_factor);
        os.marshal(time_cnt);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        nid = os.unmarshal_long();
        strong_factor = os.unmarshal_float();
        time_cnt = os.unmarshal_uint();
    }
}
