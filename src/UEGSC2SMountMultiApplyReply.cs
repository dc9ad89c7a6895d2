/*
 * Command 49 carries the long who, then the int result. Command 48 has the same layout, so only
 * the id tells them apart.
 */
using LANRAREL.Common;

public class UEGSC2SMountMultiApplyReply : UEGSCmd
{
    public const ushort CMD_ID = 49;

    public UEGSC2SMountMultiApplyReply() : base(CMD_ID)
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
