/*
 * Sends a player id as a long and then a boolean state. UnMarshalBody must read the long before
 * the boolean to match the write order.
 */
using LANRAREL.Common;

public class UEGSS2CPlayerInvaderState : UEGSCmd
{
    public long who;
    public bool bState;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(who);
        os.marshal(bState);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        who = os.unmarshal_long();
        bState = os.unmarshal_boolean();
    }
}
