/*
 * Carries a single free-PVP flag, written and read as one boolean.
 */
using LANRAREL.Common;

public class UEGSS2CENABLE_FREE_PVP_MODE : UEGSCmd
{
    public bool isFreePvp;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(isFreePvp);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        isFreePvp = os.unmarshal_boolean();
    }
}
