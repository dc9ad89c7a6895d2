/*
 * Names the dead player and the killer by id: two longs, idPlayer then idKiller, in that order
 * both ways.
 */
using LANRAREL.Common;

public class UEGSS2CPlayerDied : UEGSCmd
{
    public long idPlayer;
    public long idKiller;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(idPlayer);
        os.marshal(idKiller);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        idPlayer = os.unmarshal_long();
        idKiller = os.unmarshal_long();
    }
}
