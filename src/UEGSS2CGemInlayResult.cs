/*
 * Sends four ints in fixed order: result, index, gem_Index, slot. Both body methods use the same
 * order, so a new field must go at the same place in each.
 */
using LANRAREL.Common;

public class UEGSS2CGemInlayResult : UEGSCmd
{
    public int result;
    public int index;
    public int gem_Index;
    public int slot;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(result);
        os.marshal(index);
        os.marshal(gem_Index);
        os.marshal(slot);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        result = os.unmarshal_int();
        index = os.unmarshal_int();
        gem_Index = os.unmarshal_int();
        slot = os.unmarshal_int();
    }
}
