/*
 * The body is an int id followed by a uint exchange_count; the reader must use the matching signed
 * and unsigned reads.
 */
using LANRAREL.Common;

public class UEGSS2CSetLongCoolDown : UEGSCmd
{
    public int id;
    public uint exchange_count;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(id);
        os.marshal(exchange_count);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        id = os.unmarshal_int();
        exchange_count = os.unmarshal_uint();
    }
}
