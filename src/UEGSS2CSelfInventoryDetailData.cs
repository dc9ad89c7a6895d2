/*
 * Writes and reads one inventory record: location and inv_size, then a length-prefixed byte block,
 * then three effect-level ints. Both methods walk the fields in one fixed order, so a field added
 * to one must go to the same place in the other.
 */
using LANRAREL.Common;

public class UEGSS2CSelfInventoryDetailData : UEGSCmd
{
    public int location;
    public int inv_size;
    public byte[] content;
    public int effectLvl;
    public int max_active_effectLvl;
    public int max_effectLvl;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(location);
        os.marshal(inv_size);
        // A null content writes a prefix of 0 and skips the loop, so the reader gets an empty
        // array rather than null.
        os.compact_uint32(content == null ? 0u : (uint)content.Length);
        for (int i = 0; content != null && i < content.Length; i++)
        {
            os.marshal(content[i]);
        }
        os.marshal(effectLvl);
        os.marshal(max_active_effectLvl);
        os.marshal(max_effectLvl);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        location = os.unmarshal_int();
        inv_size = os.unmarshal_int();
        int ncontent = (int)os.uncompact_uint32();
        content = new byte[ncontent];
        for (int i = 0; i < ncontent; i++)
        {
            content[i] = os.unmarshal_byte();
        }
        effectLvl = os.unmarshal_int();
        max_active_effectLvl = os.unmarshal_int();
        max_effectLvl = os.unmarshal_int();
    }
}
