/*
 * Sends op_result as an int followed by item_index as a ushort. The reader must use
 * unmarshal_ushort so the two-byte width matches the write.
 */
using LANRAREL.Common;

public class UEGSS2CPlayerReinforceResult : UEGSCmd
{
    public int op_result;
    public ushort item_index;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(op_result);
        os.marshal(item_index);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        op_result = os.unmarshal_int();
        item_index = os.unmarshal_ushort();
    }
}
