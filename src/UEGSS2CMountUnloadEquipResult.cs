/*
 * Carries slot and tid as two ints, written and read in that order by the two body methods.
 */
using LANRAREL.Common;

public class UEGSS2CMountUnloadEquipResult : UEGSCmd
{
    public int slot;
    public int tid;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(slot);
        os.marshal(tid);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        slot = os.unmarshal_int();
        tid = os.unmarshal_int();
    }
}
