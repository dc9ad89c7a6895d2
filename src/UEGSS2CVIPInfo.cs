/*
 * The fields have different widths: viplevel is one byte, and cash_add and vip_gift_received are
 * ints. Both sides must use matching byte and int calls.
 */
using LANRAREL.Common;

public class UEGSS2CVIPInfo : UEGSCmd
{
    public byte viplevel;
    public int cash_add;
    public int vip_gift_received;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(viplevel);
        os.marshal(cash_add);
        os.marshal(vip_gift_received);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        viplevel = os.unmarshal_byte();
        cash_add = os.unmarshal_int();
        vip_gift_received = os.unmarshal_int();
    }
}
