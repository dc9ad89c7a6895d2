/*
 * Carries an amount and the current money as two longs, followed by an int reason, in that order.
 */
using LANRAREL.Common;

public class UEGSS2CDeliverMoney : UEGSCmd
{
    public long amount;
    public long curMoney;
    public int reason;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(amount);
        os.marshal(curMoney);
        os.marshal(reason);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        amount = os.unmarshal_long();
        curMoney = os.unmarshal_long();
        reason = os.unmarshal_int();
    }
}
