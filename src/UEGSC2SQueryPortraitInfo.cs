/*
 * Command with id 44 whose body is one long, nid, written after the id and read back from the same
 * place.
 */
using LANRAREL.Common;

public class UEGSC2SQueryPortraitInfo : UEGSCmd
{
    public const ushort CMD_ID = 44;

    public UEGSC2SQueryPortraitInfo() : base(CMD_ID)
    {
    }

    public long nid;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(nid);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        nid = os.unmarshal_long();
    }
}
