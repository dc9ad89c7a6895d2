/*
 * Sends amount and capacity as two longs; UnMarshalBody reads them back with unmarshal_long in the
 * same order.
 */
using LANRAREL.Common;

public class UEGSS2CGetHostMoney : UEGSCmd
{
    public long amount;
    public long capacity;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(amount);
        os.marshal(capacity);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        amount = os.unmarshal_long();
        capacity = os.unmarshal_long();
    }
}
