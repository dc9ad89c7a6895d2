/// <summary>
/// A league as the host knows it: its id, name, level and status, the host's own member record
/// in it, and (once asked) its details.
/// </summary>
public class UELeague
{
    public enum LeagueDataState
    {
        DATA_NONE = 0,
        DATA_BRIEF,
        DATA_DETAILED,
    }

    private string mName = string.Empty;
    private short mLevel;
    private uint mStatus;
    private LeagueDataState mDataState = LeagueDataState.DATA_NONE;
    private UELeagueDetail mDetail = new UELeagueDetail();

    public long mID;
    public uint ApplyPageNow;
    public uint ApplyPageTotal;
    public uint MemberPageNow;
    public uint MemberPageTotal;
    public bool NewRequestJoin;

    public UELeague(long id)
    {
        mID = id;
    }

    public string Announce { get; private set; }
    public int Exploit { get; private set; }
    public int ShopLevel { get; private set; }
    public LANRAREL.Rpcdata.LeagueMemberInfo HostInfo { get; private set; }

    public long GetId() { return mID; }
    public string GetName() { return mName; }
    public void SetName(string name) { mName = name != null ? name : string.Empty; }
    public short GetLevel() { return mLevel; }
    public void SetLevel(short level) { mLevel = level; }
    public uint GetLeagueStatus() { return mStatus; }
    public void SetLeagueStatus(uint status) { mStatus = status; }
    public LeagueDataState GetDataState()
    {
        return mDetail.GetMembers().Count > 0 ? LeagueDataState.DATA_DETAILED : mDataState;
    }
    public bool IsBriefReady() { return mDataState != LeagueDataState.DATA_NONE; }
    public void SetDataState(LeagueDataState state) { mDataState = state; }

    public UELeagueDetail GetDetail()
    {
        return mDetail;
    }

    public void SetHostInfo(LANRAREL.Rpcdata.LeagueMemberInfo info)
    {
        HostInfo = info;
    }

    public void SetAnnounce_Inner(string announce)
    {
        Announce = announce;
    }

    public void LeagueLevelUp(short level, int exploit, int shopLevel)
    {
        mLevel = level;
        Exploit = exploit;
        ShopLevel = shopLevel;
    }

    /// <summary>
    /// A new join request is shown until the host has looked at the list.
    /// </summary>
    public bool IsShowRedPointLeagueApply()
    {
        return NewRequestJoin;
    }

    /// <summary>
    /// Forgets what is known and asks the server for the brief info again.
    /// </summary>
    public void ReloadData()
    {
        mDataState = LeagueDataState.DATA_NONE;
        UEC2SDlv.GetLeagueBriefInfo(mID);
    }

    public void ClearData()
    {
        mDetail = new UELeagueDetail();
        mDataState = LeagueDataState.DATA_NONE;
        NewRequestJoin = false;
    }
}
