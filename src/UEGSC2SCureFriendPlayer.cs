/*
 * Command 42 with one long, cid, written by MarshalBody and read back by UnMarshalBody.
 */
using LANRAREL.Common;

public class UEGSC2SCureFriendPlayer : UEGSCmd
{
    public const ushort CMD_ID = 42;

    public UEGSC2SCureFriendPlayer() : base(CMD_ID)
    {
    }

    public long cid;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(cid);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        cid = os.unmarshal_long();
    }
}
