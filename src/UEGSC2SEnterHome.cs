/*
 * Command 53 with one long, owner_id, written by MarshalBody and read back by UnMarshalBody.
 */
using LANRAREL.Common;

public class UEGSC2SEnterHome : UEGSCmd
{
    public const ushort CMD_ID = 53;

    public UEGSC2SEnterHome() : base(CMD_ID)
    {
    }

    public long owner_id;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(owner_id);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        owner_id = os.unmarshal_long();
    }
}
