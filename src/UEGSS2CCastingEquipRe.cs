/*
 * Carries a recast flag, an inventory index and a slot, in the order bool, int, int.
 */
using LANRAREL.Common;

public class UEGSS2CCastingEquipRe : UEGSCmd
{
    public bool recastRe;
    public int inventoryIndex;
    public int slot;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(recastRe);
        os.marshal(inventoryIndex);
        os.marshal(slot);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        recastRe = os.unmarshal_boolean();
        inventoryIndex = os.unmarshal_int();
        slot = os.unmarshal_int();
    }
}
