/*
 * Command with id 18 whose body is pack, slot, tid and use_light in that order, with pack sent as
 * its int value.
 */
using LANRAREL.Common;

public class UEGSC2SRecastEquip : UEGSCmd
{
    public const ushort CMD_ID = 18;

    public UEGSC2SRecastEquip() : base(CMD_ID)
    {
    }

    public IVTR_TYPE pack;
    public int slot;
    public uint tid;
    public bool use_light;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal((int)pack);
        os.marshal(slot);
        os.marshal(tid);
        os.marshal(use_light);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        // Casting the int back to IVTR_TYPE does not check that the value names a defined member.
        pack = (IVTR_TYPE)os.unmarshal_int();
        slot = os.unmarshal_int();
        tid = os.unmarshal_uint();
        use_light = os.unmarshal_boolean();
    }
}
