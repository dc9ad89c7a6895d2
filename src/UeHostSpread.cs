using System.Collections.Generic;

/// <summary>
/// The host's referral ("spread"): its leader and members as the server sent them, and which of
/// them are online.
/// </summary>
public class UeHostSpread
{
    public LANRAREL.Rpcdata.Spread mInfo;
    public List<long> OnlineMembers = new List<long>();

    public void UpdateInfo(LANRAREL.Rpcdata.Spread info, LANRAREL.Common.LongVector onlineMembers)
    {
        mInfo = info;
        OnlineMembers.Clear();
        if (onlineMembers != null)
            OnlineMembers.AddRange(onlineMembers);
    }

    public bool IsOnline(long roleId)
    {
        return OnlineMembers.Contains(roleId);
    }
}
