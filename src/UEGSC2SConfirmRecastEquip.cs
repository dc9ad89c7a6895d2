/*
 * Command 19 carries pack, slot, tid and accept in that order. pack goes out as its int value and
 * is cast back to IVTR_TYPE on reading, and tid is read as a uint.
 */
using LANRAREL.Common;

public class UEGSC2SConfirmRecastEquip : UEGSCmd
{
    public const ushort CMD_ID = 19;

    public UEGSC2SConfirmRecastEquip() : base(CMD_ID)
    {
    }

    public IVTR_TYPE pack;
    public int slot;
    public uint tid;
    public bool accept;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal((int)pack);
        os.marshal(slot);
        os.marshal(tid);
        os.marshal(accept);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        pack = (IVTR_TYPE)os.unmarshal_int();
        slot = os.unmarshal_int();
        tid = os.unmarshal_uint();
        accept = os.unmarshal_boolean();
    }
}
