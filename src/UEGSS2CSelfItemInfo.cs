/*
 * Serializes one item record: seven scalar fields followed by a length-prefixed byte block, read
 * back in the order they are written.
 */
using LANRAREL.Common;

public class UEGSS2CSelfItemInfo : UEGSCmd
{
    public int effectLvl;
    public int where;
    public int tid;
    public int index;
    public uint expire_date;
    public int count;
    public uint state;
    public byte[] content;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(effectLvl);
        os.marshal(where);
        os.marshal(tid);
        os.marshal(index);
        os.marshal(expire_date);
        os.marshal(count);
        os.marshal(state);
        // With content holding 4 bytes, this writes prefix 4 and then 4 single bytes; with null
        // content, it writes 0 and nothing after.
        os.compact_uint32(content == null ? 0u : (uint)content.Length);
        for (int i = 0; content != null && i < content.Length; i++)
        {
            os.marshal(content[i]);
        }
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        effectLvl = os.unmarshal_int();
        where = os.unmarshal_int();
        tid = os.unmarshal_int();
        index = os.unmarshal_int();
        expire_date = os.unmarshal_uint();
        count = os.unmarshal_int();
        state = os.unmarshal_uint();
        // The unsigned prefix is cast to int, so a value above int.MaxValue turns negative and the
        // array allocation below throws.
        int ncontent = (int)os.uncompact_uint32();
        content = new byte[ncontent];
        for (int i = 0; i < ncontent; i++)
        {
            content[i] = os.unmarshal_byte();
        }
    }
}
