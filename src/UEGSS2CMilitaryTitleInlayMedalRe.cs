/*
 * Carries a uint medal_id, a length-prefixed byte array content, and three ints. MarshalBody
 * writes medal_id, the compact byte count, each byte singly, then the ints; UnMarshalBody reads
 * them back in that order.
 */
using LANRAREL.Common;

public class UEGSS2CMilitaryTitleInlayMedalRe : UEGSCmd
{
    public uint medal_id;
    public byte[] content;
    public int military_big_level;
    public int medal_slot;
    public int item_index;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(medal_id);
        // A null content is written as count 0 and read back as an empty array, not null.
        os.compact_uint32(content == null ? 0u : (uint)content.Length);
        for (int i = 0; content != null && i < content.Length; i++)
        {
            os.marshal(content[i]);
        }
        os.marshal(military_big_level);
        os.marshal(medal_slot);
        os.marshal(item_index);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        medal_id = os.unmarshal_uint();
        int ncontent = (int)os.uncompact_uint32();
        content = new byte[ncontent];
        for (int i = 0; i < ncontent; i++)
        {
            content[i] = os.unmarshal_byte();
        }
        military_big_level = os.unmarshal_int();
        medal_slot = os.unmarshal_int();
        item_index = os.unmarshal_int();
    }
}
