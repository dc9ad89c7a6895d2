/*
 * Carries money, tid and count; UnMarshalBody reads them in the same order and types that
 * MarshalBody writes them: two longs, then an int.
 */
using LANRAREL.Common;

public class UEGSS2CItemToMoney : UEGSCmd
{
    public long money;
    public long tid;
    public int count;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(money);
        os.marshal(tid);
        os.marshal(count);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        money = os.unmarshal_long();
        tid = os.unmarshal_long();
        count = os.unmarshal_int();
    }
}
