using System.Collections.Generic;

/// <summary>
/// The league's bosses: how many times each was called and killed, as the league info brings.
/// </summary>
public class UELeagueBossMan
{
    public class BossInfo
    {
        public int KillNums;
        public int CallNums;
    }

    private readonly List<BossInfo> mBosses = new List<BossInfo>();

    public void SetLeagueBossInfo(LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.LeagueBossInfo> infos)
    {
        mBosses.Clear();
        if (infos == null)
            return;
        for (int i = 0; i < infos.Count; i++)
        {
            LANRAREL.Rpcdata.LeagueBossInfo info = infos[i] as LANRAREL.Rpcdata.LeagueBossInfo;
            if (info == null)
                continue;
            BossInfo b = new BossInfo();
            b.KillNums = info.kill_nums;
            b.CallNums = info.call_nums;
            mBosses.Add(b);
        }
    }
}
