/*
 * Two ints, ret then branch, make up the body and are read back in that order without checks.
 */
using LANRAREL.Common;

public class UEGSS2CSwitchBranchRe : UEGSCmd
{
    public int ret;
    public int branch;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(ret);
        os.marshal(branch);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        ret = os.unmarshal_int();
        branch = os.unmarshal_int();
    }
}
