/*
 * Gives a player id, an int state and a uint param, written and read in that order; param is
 * unsigned and must be read with unmarshal_uint.
 */
using LANRAREL.Common;

public class UEGSS2CPlayerEnterSpecState : UEGSCmd
{
    public long playerId;
    public int state;
    public uint param;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(playerId);
        os.marshal(state);
        os.marshal(param);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        playerId = os.unmarshal_long();
        state = os.unmarshal_int();
        param = os.unmarshal_uint();
    }
}
