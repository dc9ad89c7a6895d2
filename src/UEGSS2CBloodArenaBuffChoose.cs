/*
 * Carries a single unsigned timeout value, written and read as a uint.
 */
using LANRAREL.Common;

public class UEGSS2CBloodArenaBuffChoose : UEGSCmd
{
    public uint time_out;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(time_out);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        time_out = os.unmarshal_uint();
    }
}
