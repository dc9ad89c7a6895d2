/*
 * Body is releaseType then result, two ints, read back by UnMarshalBody in the order MarshalBody
 * writes them.
 */
using LANRAREL.Common;

public class UEGSS2CHomeReleaseRe : UEGSCmd
{
    public int releaseType;
    public int result;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(releaseType);
        os.marshal(result);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        releaseType = os.unmarshal_int();
        result = os.unmarshal_int();
    }
}
