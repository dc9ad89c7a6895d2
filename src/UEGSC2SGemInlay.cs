/*
 * Command 20 carries pack as an int, two shorts, equip_index and gem_index, then the int
 * slot_index. Reading uses the same widths in the same order, and pack is cast back to IVTR_TYPE.
 */
using LANRAREL.Common;

public class UEGSC2SGemInlay : UEGSCmd
{
    public const ushort CMD_ID = 20;

    public UEGSC2SGemInlay() : base(CMD_ID)
    {
    }

    public IVTR_TYPE pack;
    public short equip_index;
    public short gem_index;
    public int slot_index;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal((int)pack);
        os.marshal(equip_index);
        os.marshal(gem_index);
        os.marshal(slot_index);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        pack = (IVTR_TYPE)os.unmarshal_int();
        equip_index = os.unmarshal_short();
        gem_index = os.unmarshal_short();
        slot_index = os.unmarshal_int();
    }
}
