/*
 * Body is amount as a single long, read back with unmarshal_long.
 */
using LANRAREL.Common;

public class UEGSS2CHostCash : UEGSCmd
{
    public long amount;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(amount);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        amount = os.unmarshal_long();
    }
}
