/*
 * Command 45 carries the long who and the bool agree, written and read back in that order, so both
 * methods must keep it.
 */
using LANRAREL.Common;

public class UEGSC2SDuelReply : UEGSCmd
{
    public const ushort CMD_ID = 45;

    public UEGSC2SDuelReply() : base(CMD_ID)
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
