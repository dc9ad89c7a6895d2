/*
 * Sends an int param followed by a long who. The order is the reverse of the one-field apply
 * message with param added in front.
 */
using LANRAREL.Common;

public class UEGSS2CPlyaerBindRideApplyReply : UEGSCmd
{
    public int param;
    public long who;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(param);
        os.marshal(who);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        param = os.unmarshal_int();
        who = os.unmarshal_long();
    }
}
