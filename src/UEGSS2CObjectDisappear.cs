/*
 * Carries one object id, idObj, written and read as a single long with nothing else in the body.
 */
using LANRAREL.Common;

public class UEGSS2CObjectDisappear : UEGSCmd
{
    public long idObj;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(idObj);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        idObj = os.unmarshal_long();
    }
}
