/*
 * Command 29 carries the long item_id, then the int count, written and read back in that order.
 */
using LANRAREL.Common;

public class UEGSC2SFastShopping : UEGSCmd
{
    public const ushort CMD_ID = 29;

    public UEGSC2SFastShopping() : base(CMD_ID)
    {
    }

    public long item_id;
    public int count;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(item_id);
        os.marshal(count);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        item_id = os.unmarshal_long();
        count = os.unmarshal_int();
    }
}
