using LANRAREL.Common;

public class UEGSS2CLuckyDrawResult : UEGSCmd
{
    // The fund drawn with, and the item drawn and its count.
    public int fund_type;
    public int item_tid;
    public int item_count;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(fund_type);
        os.marshal(item_tid);
        os.marshal(item_count);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        fund_type = os.unmarshal_int();
        item_tid = os.unmarshal_int();
        item_count = os.unmarshal_int();
    }
}
