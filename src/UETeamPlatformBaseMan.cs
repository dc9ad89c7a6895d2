using System.Collections.Generic;
using LANRAREL;

/// <summary>
/// Base of the matching platforms (team dungeons, arena, battlefield): the sign-ups the host has
/// in the platform's queue, the match found, and the requests to sign up and cancel. Each
/// platform's manager is found by its platform type.
/// </summary>
public class UETeamPlatformBaseMan
{
    public enum PlatformType
    {
        TEAM_INSTANCE = 1,
        ARENA_INSTANCE = 2,
        BATTLE_INSTANCE = 3,
    }

    public enum ClientPlatformType
    {
        TEAM_INSTANCE = 0,
        RANDOM_INSTANCE,
        ACTIVITY_INSTANCE,
        ARENA_INSTANCE,
        Battle_INSTANCE,
    }

    /// <summary>
    /// The queue states a sign-up is in, by their TeamPlatform_STATE value.
    /// </summary>
    public static class RegisterState
    {
        public const TeamPlatform_STATE NOT_QUEUING = TeamPlatform_STATE.UnRegister;
    }

    public class RegisterInfo
    {
        public uint instanceId;
        public int BeginTime;
        public ClientPlatformType type;
        public TeamPlatform_STATE state;
        public int PoolId;
        public int RandomType;
    }

    private static Dictionary<PlatformType, UETeamPlatformBaseMan> sMans = new Dictionary<PlatformType, UETeamPlatformBaseMan>();

    protected List<RegisterInfo> RegisterInfoList = new List<RegisterInfo>();
    // The kills the server reports in the platform's instance, in the order they came.
    public List<UEGSCmd> KillInfos = new List<UEGSCmd>();

    public UETeamPlatformBaseMan(PlatformType type)
    {
        Platform = type;
        sMans[type] = this;
    }

    public PlatformType Platform { get; private set; }

    /// <summary>
    /// The match found and waiting for the team's answer, or null.
    /// </summary>
    public PlatformTeamInvite MatchOkInfo { get; protected set; }
    public PlatformTeamInviteStatusNotify LastMemberStatus { get; protected set; }

    // The host's answer to the match found: agree to enter, or refuse.
    public void AnswerMatch(bool agree)
    {
        if (MatchOkInfo != null)
            UEC2SDlv.TeamPlatformEnter(agree, (uint)MatchOkInfo.tid, MatchOkInfo.wait_team_id, Platform, MatchOkInfo.pool_id);
    }

    // Whether a member has accepted the match found, by the last status the server sent.
    public bool HasAccepted(long roleid)
    {
        for (int i = 0; LastMemberStatus != null && LastMemberStatus.accept_list != null && i < LastMemberStatus.accept_list.Count; i++)
        {
            if (LastMemberStatus.accept_list[i].roleid == roleid)
                return true;
        }
        return false;
    }

    public static UETeamPlatformBaseMan GetTeamPlatformManByType(PlatformType type)
    {
        UETeamPlatformBaseMan man;
        sMans.TryGetValue(type, out man);
        return man;
    }

    public static bool IsHaveAnyTeamDungeonMatchRegistered()
    {
        UETeamPlatformBaseMan man = GetTeamPlatformManByType(PlatformType.TEAM_INSTANCE);
        return man != null && man.RegisterInfoList.Count > 0;
    }

    public virtual bool CheckCanRegister(uint instanceId)
    {
        return true;
    }

    public virtual void DoRegister(uint instanceId, int randomRegiste = 0)
    {
        if (!CheckCanRegister(instanceId))
            return;
        UEC2SDlv.TeamPlatformRegister(instanceId, Platform, randomRegiste);
    }

    public virtual void DoRegisterCancel(uint instanceId)
    {
        UEC2SDlv.TeamPlatformCancel(instanceId, Platform);
    }

    public virtual void RegisterRe(PlatformRegister_Re p)
    {
        RegisterInfo info = GetRegisterInfo((uint)p.tid);
        if (info == null)
        {
            info = new RegisterInfo();
            info.instanceId = (uint)p.tid;
            RegisterInfoList.Add(info);
        }
        info.BeginTime = UETimeUtil.GetTime();
        info.type = p.random_register > 0 ? ClientPlatformType.RANDOM_INSTANCE : ClientPlatformType.TEAM_INSTANCE;
        info.state = TeamPlatform_STATE.Registered;
        info.PoolId = p.pool_id;
        info.RandomType = p.random_register;
    }

    public virtual void RegisterCancelRe(PlatformCancel_Re re)
    {
        DungeonCancel((uint)re.tid, false);
    }

    public virtual void MatchOKRe(PlatformTeamInvite teamInvite)
    {
        MatchOkInfo = teamInvite;
        LastMemberStatus = null;
        RegisterInfo info = GetRegisterInfo((uint)teamInvite.tid);
        if (info != null)
            info.state = TeamPlatform_STATE.MatchOk;
    }

    public virtual void MemberStatusRe(PlatformTeamInviteStatusNotify notify)
    {
        LastMemberStatus = notify;
        RegisterInfo info = GetRegisterInfo((uint)notify.tid);
        if (info != null)
            info.state = TeamPlatform_STATE.Ready;
    }

    /// <summary>
    /// A member turned the match down: the match is gone; the sign-up's cancel follows.
    /// </summary>
    public virtual void MemberRejectRe(PlatformTeamInviteRejectNotify notify)
    {
        MatchOkInfo = null;
        RegisterInfo info = GetRegisterInfo((uint)notify.tid);
        if (info != null)
            info.state = TeamPlatform_STATE.Registered;
    }

    /// <summary>
    /// The dungeon's sign-up ends; isRegist keeps it in the queue, only the match is dropped.
    /// </summary>
    protected virtual void DungeonCancel(uint tid, bool isRegist)
    {
        MatchOkInfo = null;
        if (!isRegist)
        {
            RemoveRegisterInstace(tid);
        }
    }

    public virtual void ClearAllInfo()
    {
        RegisterInfoList.Clear();
        MatchOkInfo = null;
        LastMemberStatus = null;
    }

    public virtual void ReceiveError(PlatformRegister_Re p)
    {
        RemoveRegisterInstace((uint)p.tid);
    }

    protected virtual void RemoveRegisterInstace(uint tid)
    {
        RegisterInfoList.RemoveAll(delegate(RegisterInfo info) { return info.instanceId == tid; });
    }

    protected virtual RegisterInfo GetRegisterInfo(uint tid)
    {
        for (int i = 0; i < RegisterInfoList.Count; i++)
        {
            if (RegisterInfoList[i].instanceId == tid)
                return RegisterInfoList[i];
        }
        return null;
    }

    public virtual bool RegisterContain(uint tid)
    {
        return GetRegisterInfo(tid) != null;
    }

    // The host's sign-ups in this platform's queue.
    public List<RegisterInfo> GetRegisterInfoList()
    {
        return RegisterInfoList;
    }

    public virtual void AddInfo(UEGSCmd killInfo)
    {
        if (killInfo != null)
            KillInfos.Add(killInfo);
    }
}
