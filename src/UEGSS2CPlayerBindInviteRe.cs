/*
 * Carries param, an int, followed by the invitee id, a long; here the int comes before the id,
 * unlike most bodies in this set.
 */
using LANRAREL.Common;

public class UEGSS2CPlayerBindInviteRe : UEGSCmd
{
    public int param;
    public long invitee;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(param);
        os.marshal(invitee);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        param = os.unmarshal_int();
        invitee = os.unmarshal_long();
    }
}
