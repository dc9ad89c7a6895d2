/*
 * Command 48 carries the long who, then the int result, written and read back in that order by the
 * two methods.
 */
using LANRAREL.Common;

public class UEGSC2SMountMultiInviteReply : UEGSCmd
{
    public const ushort CMD_ID = 48;

    public UEGSC2SMountMultiInviteReply() : base(CMD_ID)
    {
    }

    public long who;
    public int result;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(who);
        os.marshal(result);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        who = os.unmarshal_long();
        result = os.unmarshal_int();
    }
}
