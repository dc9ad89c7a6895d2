/*
 * Command with id 38 whose body is an int tid, a byte pack and a ushort slot; pack is one byte
 * here, not the int that other commands write for it.
 */
using LANRAREL.Common;

public class UEGSC2SUseTaskDiceItem : UEGSCmd
{
    public const ushort CMD_ID = 38;

    public UEGSC2SUseTaskDiceItem() : base(CMD_ID)
    {
    }

    public int tid;
    public byte pack;
    public ushort slot;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(tid);
        os.marshal(pack);
        os.marshal(slot);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        tid = os.unmarshal_int();
        pack = os.unmarshal_byte();
        slot = os.unmarshal_ushort();
    }
}
