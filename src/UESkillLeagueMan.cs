using System.Collections.Generic;

/// <summary>
/// The host's league skills with their levels, the skill items each league caste holds, and the
/// league welfare award: whether today's was taken and at which caste.
/// </summary>
public class UESkillLeagueMan : UEPassiveSkillMan
{
    private readonly Dictionary<LEAGUE_CASTES, int> mItemNums = new Dictionary<LEAGUE_CASTES, int>();

    public bool HasGetLeagueAward;
    public LEAGUE_CASTES GetAwardLeagueCaste;
    public LEAGUE_CASTES GetCurDayLeagueCaste;
    public long GetCurDayLeagueId;

    public void SetLeagueSkillItemInfo(LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.LeagueCasteSkillItemInfo> infos)
    {
        mItemNums.Clear();
        if (infos == null)
            return;
        for (int i = 0; i < infos.Count; i++)
        {
            LANRAREL.Rpcdata.LeagueCasteSkillItemInfo info = infos[i] as LANRAREL.Rpcdata.LeagueCasteSkillItemInfo;
            if (info != null)
                mItemNums[(LEAGUE_CASTES)info.caste] = info.item_count;
        }
    }

    public void ChangeLeagueSkillItemNum(LEAGUE_CASTES caste, int numChanged)
    {
        mItemNums[caste] = GetLeagueSkillItemNum(caste) + numChanged;
    }

    public int GetLeagueSkillItemNum(LEAGUE_CASTES caste)
    {
        int n;
        return mItemNums.TryGetValue(caste, out n) ? n : 0;
    }

    public bool CanGetLeagueAward()
    {
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        return host != null && host.GetLeagueID() != 0 && !HasGetLeagueAward;
    }
}
