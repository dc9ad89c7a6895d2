/*
 * Command with id 31 whose body is count and sum as ints, then type as one byte and
 * use_substitution as a boolean, read back in that same order.
 */
using LANRAREL.Common;

public class UEGSC2SSendRedPacket : UEGSCmd
{
    public const ushort CMD_ID = 31;

    public UEGSC2SSendRedPacket() : base(CMD_ID)
    {
    }

    public int count;
    public int sum;
    public byte type;
    public bool use_substitution;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(count);
        os.marshal(sum);
        os.marshal(type);
        os.marshal(use_substitution);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        count = os.unmarshal_int();
        sum = os.unmarshal_int();
        type = os.unmarshal_byte();
        use_substitution = os.unmarshal_boolean();
    }
}
