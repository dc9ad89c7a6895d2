/*
 * Writes tid and then exp_add as two ints, and reads them back in that same order.
 */
using LANRAREL.Common;

public class UEGSS2CServantGainExp : UEGSCmd
{
    public int tid;
    public int exp_add;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(tid);
        os.marshal(exp_add);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        tid = os.unmarshal_int();
        exp_add = os.unmarshal_int();
    }
}
