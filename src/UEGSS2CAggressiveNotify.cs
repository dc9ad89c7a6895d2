/*
 * Sends a long id followed by the isAggressive flag as a boolean, and reads them back in that same
 * order.
 */
using LANRAREL.Common;

public class UEGSS2CAggressiveNotify : UEGSCmd
{
    public long id;
    public bool isAggressive;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(id);
        os.marshal(isAggressive);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        id = os.unmarshal_long();
        isAggressive = os.unmarshal_boolean();
    }
}
