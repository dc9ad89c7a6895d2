/*
 * Carries three ints in the order inventoryIndex, slot, level. Writer and reader must keep this
 * order.
 */
using LANRAREL.Common;

public class UEGSS2CUpgradeEquipRe : UEGSCmd
{
    public int inventoryIndex;
    public int slot;
    public int level;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(inventoryIndex);
        os.marshal(slot);
        os.marshal(level);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        inventoryIndex = os.unmarshal_int();
        slot = os.unmarshal_int();
        level = os.unmarshal_int();
    }
}
