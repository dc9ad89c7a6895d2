/*
 * Carries pid, league_id and league_rank as two longs, then an int; UnMarshalBody mirrors the
 * order of MarshalBody, so reordering one side misaligns the other.
 */
using LANRAREL.Common;

public class UEGSS2CLeagueInfoNotify : UEGSCmd
{
    public long pid;
    public long league_id;
    public int league_rank;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(pid);
        os.marshal(league_id);
        os.marshal(league_rank);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        pid = os.unmarshal_long();
        league_id = os.unmarshal_long();
        league_rank = os.unmarshal_int();
    }
}
