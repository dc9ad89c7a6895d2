public class DlgLeagueMember : DlgPanel
{
    public void OnAccuseDataRe(LANRAREL.LeagueImpeachApply_Re p)
    {
    }

    public void OnCasteChanged(long target_player_id, int caste)
    {
    }

    public void OnMemberChanged(LANRAREL.Rpcdata.LeagueMemberInfo getLeagueMemberInfo)
    {
    }

    public int Page;

    public void SetData()
    {
    }
}
