/*
 * Carries only one id as a long, written and read the same way, with no other fields in the body.
 */
using LANRAREL.Common;

public class UEGSS2CObjectLeaveWorld : UEGSCmd
{
    public long id;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(id);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        id = os.unmarshal_long();
    }
}
