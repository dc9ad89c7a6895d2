/*
 * Body is one int instancesId, written and read back in the same form.
 */
using LANRAREL.Common;

public class UEGSS2CHostEnterSanctuary : UEGSCmd
{
    public int instancesId;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(instancesId);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        instancesId = os.unmarshal_int();
    }
}
