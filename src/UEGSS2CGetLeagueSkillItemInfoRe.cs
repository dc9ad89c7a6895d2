/*
 * Body is three ints (res, caste, caste_cur_day) followed by one long, league_cur_day. The long
 * comes last in both methods, so its read must stay after the three ints.
 */
using LANRAREL.Common;

public class UEGSS2CGetLeagueSkillItemInfoRe : UEGSCmd
{
    public int res;
    public int caste;
    public int caste_cur_day;
    public long league_cur_day;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(res);
        os.marshal(caste);
        os.marshal(caste_cur_day);
        os.marshal(league_cur_day);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        res = os.unmarshal_int();
        caste = os.unmarshal_int();
        caste_cur_day = os.unmarshal_int();
        league_cur_day = os.unmarshal_long();
    }
}
