/*
 * Command 46 carries the long who and the bool agree. They are written and read back in that
 * order, long then bool.
 */
using LANRAREL.Common;

public class UEGSC2SBindPlayerInviteRe : UEGSCmd
{
    public const ushort CMD_ID = 46;

    public UEGSC2SBindPlayerInviteRe() : base(CMD_ID)
    {
    }

    public long who;
    public bool agree;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(who);
        os.marshal(agree);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        who = os.unmarshal_long();
        agree = os.unmarshal_boolean();
    }
}
