/*
 * Sends horcruxId, horcruxStar and slot as three ints; UnMarshalBody restores them in the same
 * order with no count or tag.
 */
using LANRAREL.Common;

public class UEGSS2CHorcruxUpgrade : UEGSCmd
{
    public int horcruxId;
    public int horcruxStar;
    public int slot;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(horcruxId);
        os.marshal(horcruxStar);
        os.marshal(slot);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        horcruxId = os.unmarshal_int();
        horcruxStar = os.unmarshal_int();
        slot = os.unmarshal_int();
    }
}
