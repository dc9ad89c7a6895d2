/*
 * A single int, cost, forms the entire body; nothing checks its sign.
 */
using LANRAREL.Common;

public class UEGSS2CSpendMoney : UEGSCmd
{
    public int cost;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(cost);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        cost = os.unmarshal_int();
    }
}
