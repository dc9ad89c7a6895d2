/*
 * Carries a single item_remain_num1 value, written and read as one int.
 */
using LANRAREL.Common;

public class UEGSS2CChaosWarResult : UEGSCmd
{
    public int item_remain_num1;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(item_remain_num1);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        item_remain_num1 = os.unmarshal_int();
    }
}
