/*
 * Carries tid, then level, as two ints, read back in the order they are written.
 */
using LANRAREL.Common;

public class UEGSS2CMountUpgrade : UEGSCmd
{
    public int tid;
    public int level;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(tid);
        os.marshal(level);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        tid = os.unmarshal_int();
        level = os.unmarshal_int();
    }
}
