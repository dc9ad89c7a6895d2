/*
 * Command 21 carries pack as an int, the short equip_index and the byte slot_index. They are read
 * back with the same widths and order, and pack is cast to IVTR_TYPE.
 */
using LANRAREL.Common;

public class UEGSC2SGemRemove : UEGSCmd
{
    public const ushort CMD_ID = 21;

    public UEGSC2SGemRemove() : base(CMD_ID)
    {
    }

    public IVTR_TYPE pack;
    public short equip_index;
    public byte slot_index;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal((int)pack);
        os.marshal(equip_index);
        os.marshal(slot_index);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        pack = (IVTR_TYPE)os.unmarshal_int();
        equip_index = os.unmarshal_short();
        slot_index = os.unmarshal_byte();
    }
}
