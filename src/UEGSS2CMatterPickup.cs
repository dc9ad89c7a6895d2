/*
 * Carries idMatter and idPlayer as two longs, written and read in that order by the two body
 * methods.
 */
using LANRAREL.Common;

public class UEGSS2CMatterPickup : UEGSCmd
{
    public long idMatter;
    public long idPlayer;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(idMatter);
        os.marshal(idPlayer);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        idMatter = os.unmarshal_long();
        idPlayer = os.unmarshal_long();
    }
}
