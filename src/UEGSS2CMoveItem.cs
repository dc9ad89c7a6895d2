/*
 * Carries src, dest and count as three ints; because all three share one type, both sides must
 * keep this exact order.
 */
using LANRAREL.Common;

public class UEGSS2CMoveItem : UEGSCmd
{
    public int src;
    public int dest;
    public int count;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(src);
        os.marshal(dest);
        os.marshal(count);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        src = os.unmarshal_int();
        dest = os.unmarshal_int();
        count = os.unmarshal_int();
    }
}
