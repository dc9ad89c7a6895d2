/*
 * Carries one long, target, as its entire body, written and read with no other fields around it.
 */
using LANRAREL.Common;

public class UEGSS2CObjectIsInvalid : UEGSCmd
{
    public long target;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(target);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        target = os.unmarshal_long();
    }
}
