/*
 * Command 2001 with one long, tid, written by MarshalBody and read back by UnMarshalBody.
 */
using LANRAREL.Common;

public class UEGSC2SGetActivityAward : UEGSCmd
{
    public const ushort CMD_ID = 2001;

    public UEGSC2SGetActivityAward() : base(CMD_ID)
    {
    }

    public long tid;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(tid);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        tid = os.unmarshal_long();
    }
}
