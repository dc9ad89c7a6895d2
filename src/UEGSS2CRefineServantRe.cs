/*
 * Carries a single int, res, which is written and read as one value.
 */
using LANRAREL.Common;

public class UEGSS2CRefineServantRe : UEGSCmd
{
    public int res;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(res);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        res = os.unmarshal_int();
    }
}
