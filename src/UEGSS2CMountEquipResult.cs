/*
 * Carries slot, tid and equip_tid as three ints, which UnMarshalBody reads in the same order
 * MarshalBody writes them.
 */
using LANRAREL.Common;

public class UEGSS2CMountEquipResult : UEGSCmd
{
    public int slot;
    public int tid;
    public int equip_tid;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(slot);
        os.marshal(tid);
        os.marshal(equip_tid);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        slot = os.unmarshal_int();
        tid = os.unmarshal_int();
        equip_tid = os.unmarshal_int();
    }
}
