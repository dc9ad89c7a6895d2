/*
 * Gives a player id and the servantShapeID to apply, a long then a uint, read back in the same
 * order.
 */
using LANRAREL.Common;

public class UEGSS2CPlayerChangeServantShape : UEGSCmd
{
    public long playerID;
    public uint servantShapeID;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(playerID);
        os.marshal(servantShapeID);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        playerID = os.unmarshal_long();
        servantShapeID = os.unmarshal_uint();
    }
}
