/*
 * Carries tid, then switch_tid, as two ints, written and read in that order by the body methods.
 */
using LANRAREL.Common;

public class UEGSS2CMountUnlock : UEGSCmd
{
    public int tid;
    public int switch_tid;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(tid);
        os.marshal(switch_tid);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        tid = os.unmarshal_int();
        switch_tid = os.unmarshal_int();
    }
}
