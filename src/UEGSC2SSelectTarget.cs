/*
 * Command with id 3 whose body is one long, id, written after the command id and read back from
 * the same place.
 */
using LANRAREL.Common;

public class UEGSC2SSelectTarget : UEGSCmd
{
    public const ushort CMD_ID = 3;

    public UEGSC2SSelectTarget() : base(CMD_ID)
    {
    }

    public long id;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(id);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        id = os.unmarshal_long();
    }
}
