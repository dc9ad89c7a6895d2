/*
 * Carries two ints, where and then index. MarshalBody and UnMarshalBody must keep this same order.
 */
using LANRAREL.Common;

public class UEGSS2CUnlockInventorySlot : UEGSCmd
{
    public int where;
    public int index;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(where);
        os.marshal(index);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        where = os.unmarshal_int();
        index = os.unmarshal_int();
    }
}
