/*
 * Sends three ints, ret, tid and star_num, in that order; reordering either method alone would
 * shift every field the other side reads.
 */
using LANRAREL.Common;

public class UEGSS2CServantUpgradeRe : UEGSCmd
{
    public int ret;
    public int tid;
    public int star_num;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(ret);
        os.marshal(tid);
        os.marshal(star_num);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        ret = os.unmarshal_int();
        tid = os.unmarshal_int();
        star_num = os.unmarshal_int();
    }
}
