/*
 * Body is the int amount alone, moved in the same form by both overrides.
 */
using LANRAREL.Common;

public class UEGSS2CHostBindCash : UEGSCmd
{
    public int amount;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(amount);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        amount = os.unmarshal_int();
    }
}
