/*
 * Sends playerId as a long, activeType as an int and horcruxId as a uint; each read call matches
 * the type and position of its write.
 */
using LANRAREL.Common;

public class UEGSS2CHorcruxActiveRe : UEGSCmd
{
    public long playerId;
    public int activeType;
    public uint horcruxId;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(playerId);
        os.marshal(activeType);
        os.marshal(horcruxId);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        playerId = os.unmarshal_long();
        activeType = os.unmarshal_int();
        horcruxId = os.unmarshal_uint();
    }
}
