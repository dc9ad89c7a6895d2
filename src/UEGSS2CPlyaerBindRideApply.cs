/*
 * Carries one long, who, which is written and read as a single value.
 */
using LANRAREL.Common;

public class UEGSS2CPlyaerBindRideApply : UEGSCmd
{
    public long who;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(who);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        who = os.unmarshal_long();
    }
}
