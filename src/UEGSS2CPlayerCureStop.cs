/*
 * Uses the same two ids as UEGSS2CPlayerCureStart in the same order, but ends with an int reason
 * code instead of a float time.
 */
using LANRAREL.Common;

public class UEGSS2CPlayerCureStop : UEGSCmd
{
    public long idDoctor;
    public long idDyingPlayer;
    public int reason;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(idDoctor);
        os.marshal(idDyingPlayer);
        os.marshal(reason);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        idDoctor = os.unmarshal_long();
        idDyingPlayer = os.unmarshal_long();
        reason = os.unmarshal_int();
    }
}
