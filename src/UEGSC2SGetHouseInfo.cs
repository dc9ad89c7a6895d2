/*
 * Command 57 carries two ints, world_id then house_id. MarshalBody writes them and UnMarshalBody
 * reads them in that order, so both must change together.
 */
using LANRAREL.Common;

public class UEGSC2SGetHouseInfo : UEGSCmd
{
    public const ushort CMD_ID = 57;

    public UEGSC2SGetHouseInfo() : base(CMD_ID)
    {
    }

    public int world_id;
    public int house_id;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(world_id);
        os.marshal(house_id);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        world_id = os.unmarshal_int();
        house_id = os.unmarshal_int();
    }
}
