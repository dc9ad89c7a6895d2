/*
 * Command with id 16 whose body is the source and destination packs as ints, then the source and
 * destination slots. Both packs come before both slots rather than each pack sitting next to its
 * slot.
 */
using LANRAREL.Common;

public class UEGSC2SSwapItem : UEGSCmd
{
    public const ushort CMD_ID = 16;

    public UEGSC2SSwapItem() : base(CMD_ID)
    {
    }

    public IVTR_TYPE src_pack;
    public IVTR_TYPE dst_pack;
    public int src_slot;
    public int dst_slot;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal((int)src_pack);
        os.marshal((int)dst_pack);
        os.marshal(src_slot);
        os.marshal(dst_slot);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        src_pack = (IVTR_TYPE)os.unmarshal_int();
        dst_pack = (IVTR_TYPE)os.unmarshal_int();
        src_slot = os.unmarshal_int();
        dst_slot = os.unmarshal_int();
    }
}
