/*
 * Sends playerId as a long and then state as an int. The read order mirrors the write order, so
 * both methods must change together.
 */
using LANRAREL.Common;

public class UEGSS2CPlayerLeaveSpecState : UEGSCmd
{
    public long playerId;
    public int state;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(playerId);
        os.marshal(state);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        playerId = os.unmarshal_long();
        state = os.unmarshal_int();
    }
}
