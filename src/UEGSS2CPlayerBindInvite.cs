/*
 * Carries only the inviter's id as one long, with no other body fields.
 */
using LANRAREL.Common;

public class UEGSS2CPlayerBindInvite : UEGSCmd
{
    public long inviter;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(inviter);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        inviter = os.unmarshal_long();
    }
}
