/*
 * Body is one int horcruxId, written by MarshalBody and read back by UnMarshalBody.
 */
using LANRAREL.Common;

public class UEGSS2CHorcruxUnlockRe : UEGSCmd
{
    public int horcruxId;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(horcruxId);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        horcruxId = os.unmarshal_int();
    }
}
