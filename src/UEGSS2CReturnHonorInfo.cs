/*
 * Sends an int HonorInfoLst followed by a boolean isRefreshAll. HonorInfoLst is a single int here,
 * not a list.
 */
using LANRAREL.Common;

public class UEGSS2CReturnHonorInfo : UEGSCmd
{
    public int HonorInfoLst;
    public bool isRefreshAll;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(HonorInfoLst);
        os.marshal(isRefreshAll);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        HonorInfoLst = os.unmarshal_int();
        isRefreshAll = os.unmarshal_boolean();
    }
}
