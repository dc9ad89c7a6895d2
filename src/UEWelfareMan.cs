using System.Collections.Generic;

/// <summary>
/// The host's welfare activities by template id, with the award state the server sends for
/// each; the sign-in, seven-day, opening and buy-back activities are found by their ids; and the
/// return-to-game binding lists.
/// </summary>
public class UEWelfareMan
{
    // The fixed activities' template ids.
    public const long ACC_SIGN_IN_ID = 1;
    public const long SEVEN_DAY_ID = 2;
    public const long OPEN_SERVER_ID = 3;
    public const long BUY_BACK_ID = -2;

    private readonly Dictionary<long, UEWelfareBase> mActivities = new Dictionary<long, UEWelfareBase>();

    public List<LANRAREL.Rpcdata.RoleBindDetail> RoleBoundInfo;
    public List<LANRAREL.Rpcdata.RoleBindDetail> RoleBindInfo;
    // The return-honor data as the server last sent it.
    public int ReturnHonorInfo;

    public UEWelfareMan()
    {
        mActivities[BUY_BACK_ID] = new UEWelfareActivityBuyBack(BUY_BACK_ID);
    }

    public UEWelfareBase GetActivityByID(long id)
    {
        UEWelfareBase act;
        mActivities.TryGetValue(id, out act);
        return act;
    }

    private UEWelfareActivity GetOrAdd(long id)
    {
        UEWelfareActivity act = GetActivityByID(id) as UEWelfareActivity;
        if (act == null)
        {
            act = new UEWelfareActivity(id);
            mActivities[id] = act;
        }
        return act;
    }

    /// <summary>
    /// The server's award state: all replaces every activity's, otherwise only those sent change.
    /// </summary>
    public void OnReceiveServerData(bool all, UEWelfareActivity.ServerDataInfo[] infos, bool fromGS)
    {
        if (all)
        {
            foreach (UEWelfareBase act in mActivities.Values)
            {
                UEWelfareActivity a = act as UEWelfareActivity;
                if (a != null)
                    a.OnServerData(null);
            }
        }
        if (infos == null)
            return;
        for (int i = 0; i < infos.Length; i++)
        {
            if (infos[i] != null)
                GetOrAdd(infos[i].tid).OnServerData(infos[i]);
        }
    }

    public UEWelfareActivity GetAccSignInActivity() { return GetActivityByID(ACC_SIGN_IN_ID) as UEWelfareActivity; }
    public UEWelfareActivity GetSevenDayActivity() { return GetActivityByID(SEVEN_DAY_ID) as UEWelfareActivity; }
    public UEWelfareActivity GetOpenServerActivity() { return GetActivityByID(OPEN_SERVER_ID) as UEWelfareActivity; }
    public UEWelfareActivityBuyBack GetBuyBackActivity() { return GetActivityByID(BUY_BACK_ID) as UEWelfareActivityBuyBack; }

    /// <summary>
    /// Signing in counts once a day: today is open while no sign-in award was taken today.
    /// </summary>
    public bool CanSignInToday()
    {
        UEWelfareActivity act = GetAccSignInActivity();
        return act != null && act.Data != null && act.GetState() == UEActivityBase.ActivityState.Doing && !act.TookAwardToday();
    }

    public void RefreshReturnHonor(int honorInfo, bool refreshAll)
    {
        ReturnHonorInfo = honorInfo;
    }
}
