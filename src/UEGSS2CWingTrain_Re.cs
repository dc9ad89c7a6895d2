/*
 * Sends wingID, then a compact-length-prefixed int array sub_level, then item_index.
 */
using LANRAREL.Common;

public class UEGSS2CWingTrain_Re : UEGSCmd
{
    public int wingID;
    public int[] sub_level;
    public int item_index;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(wingID);
        // A null array is written as count 0, so the reader gets an empty array. item_index always
        // follows directly after the array elements.
        os.compact_uint32(sub_level == null ? 0u : (uint)sub_level.Length);
        for (int i = 0; sub_level != null && i < sub_level.Length; i++)
        {
            os.marshal(sub_level[i]);
        }
        os.marshal(item_index);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        wingID = os.unmarshal_int();
        int nsub_level = (int)os.uncompact_uint32();
        sub_level = new int[nsub_level];
        for (int i = 0; i < nsub_level; i++)
        {
            sub_level[i] = os.unmarshal_int();
        }
        item_index = os.unmarshal_int();
    }
}
