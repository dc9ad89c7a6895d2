using System.Collections.Generic;
using LANRAREL.Rpcdata;

/// <summary>
/// The leagues the host knows by id, filled from the league info the link server sends, and the
/// league requests the host makes.
/// </summary>
public class UELeagueMan
{
    private Dictionary<long, UELeague> mLeagues = new Dictionary<long, UELeague>();

    public uint PageNum;
    public uint PageTotal;

    /// <summary>
    /// The league of the id; one not known yet is kept with no data until its brief is asked for.
    /// </summary>
    public UELeague GetLeague(long id)
    {
        return id == 0 ? null : GetOrCreate(id);
    }

    private UELeague GetOrCreate(long id)
    {
        UELeague league;
        if (!mLeagues.TryGetValue(id, out league))
        {
            league = new UELeague(id);
            mLeagues[id] = league;
        }
        return league;
    }

    public string GetLeagueName(long id)
    {
        UELeague league = GetLeague(id);
        return league == null ? string.Empty : league.GetName();
    }

    public void OnLeagueDataReceived(LeagueInfo info)
    {
        if (info == null)
            return;
        UELeague league = GetOrCreate(info.league_id);
        league.SetName(UEDataUtil.UnmarshalString(info.league_name));
        league.SetAnnounce_Inner(UEDataUtil.UnmarshalString(info.announce));
        league.SetLevel((short)info.level);
        league.SetLeagueStatus(info.status);
        league.SetDataState(UELeague.LeagueDataState.DATA_BRIEF);
        league.GetDetail().SetLeagueInfo(info);
        if (info.members != null)
        {
            league.GetDetail().SetLeagueMemberList(info.members);
        }
    }

    public void OnLeagueDataReceived(LeagueBasicInfo info)
    {
        if (info == null)
            return;
        UELeague league = GetOrCreate(info.league_id);
        league.SetName(UEDataUtil.UnmarshalString(info.league_name));
        league.SetLevel((short)info.level);
        league.SetLeagueStatus(info.status);
        league.SetDataState(UELeague.LeagueDataState.DATA_BRIEF);
    }

    public void OnLeagueDataReceived(LeagueBriefInfo info)
    {
        if (info == null)
            return;
        UELeague league = GetOrCreate(info.league_id);
        league.SetName(UEDataUtil.UnmarshalString(info.league_name));
        league.SetLevel((short)info.level);
        league.SetLeagueStatus(info.status);
        league.SetDataState(UELeague.LeagueDataState.DATA_BRIEF);
    }

    public void Clear()
    {
        mLeagues.Clear();
        PageNum = 0;
        PageTotal = 0;
    }

    public void RequestHostPlayerLeague()
    {
        UEC2SDlv.GetLeague();
    }

    // A new league by the host, named; the cost is paid in money (cost type 0).
    public void RequestCreateLeague(string name)
    {
        UESession session = UEGlobal.GetSession();
        if (session == null || string.IsNullOrEmpty(name))
            return;
        LANRAREL.CreateLeague protocol = new LANRAREL.CreateLeague();
        protocol.roleid = session.CharacterID;
        protocol.uclient_sid = 0;
        protocol.cost_type = 0;
        protocol.league_name = UEDataUtil.MarshalString(name);
        session.SendNetData(protocol);
    }

    /// <summary>
    /// Asks for the brief info of another player's league not known yet.
    /// </summary>
    public void RequestElsePlayerLeague(long leagueId)
    {
        if (leagueId == 0)
            return;
        UELeague league = GetOrCreate(leagueId);
        if (!league.IsBriefReady())
        {
            UEC2SDlv.GetLeagueBriefInfo(leagueId);
        }
    }

    public void RequestAgreeJoinLeague(long leagueId, long inviterId, bool agree)
    {
        UEC2SDlv.AgreeJoinLeague(leagueId, inviterId, agree);
    }

    public void RequestLeagueApplyList(int page)
    {
        UEC2SDlv.GetLeagueApplyList((uint)page);
    }

    public void RequestLeagueMemberList(int page)
    {
        UEC2SDlv.GetLeagueMemberList((uint)page);
    }
}
