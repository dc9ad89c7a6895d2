/*
 * Names the doctor and the dying player by id and gives use_time_in_sec as a float, so a duration
 * can be fractional, such as 2.5 seconds.
 */
using LANRAREL.Common;

public class UEGSS2CPlayerCureStart : UEGSCmd
{
    public long idDoctor;
    public long idDyingPlayer;
    public float use_time_in_sec;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(idDoctor);
        os.marshal(idDyingPlayer);
        os.marshal(use_time_in_sec);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        idDoctor = os.unmarshal_long();
        idDyingPlayer = os.unmarshal_long();
        use_time_in_sec = os.unmarshal_float();
    }
}
