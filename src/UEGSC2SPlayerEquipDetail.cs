/*
 * Command with id 13 whose body is one long, roleid, written after the id and read back from the
 * same place.
 */
using LANRAREL.Common;

public class UEGSC2SPlayerEquipDetail : UEGSCmd
{
    public const ushort CMD_ID = 13;

    public UEGSC2SPlayerEquipDetail() : base(CMD_ID)
    {
    }

    public long roleid;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(roleid);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        roleid = os.unmarshal_long();
    }
}
