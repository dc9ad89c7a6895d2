/*
 * Carries a single long, idTarget, which is written and read as one value.
 */
using LANRAREL.Common;

public class UEGSS2CSelectTarget : UEGSCmd
{
    public long idTarget;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(idTarget);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        idTarget = os.unmarshal_long();
    }
}
