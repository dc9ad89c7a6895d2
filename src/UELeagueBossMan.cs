/// <summary>
/// The league's bosses, as the league info brings them.
/// </summary>
public class UELeagueBossMan
{
    public void SetLeagueBossInfo(LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.LeagueBossInfo> infos)
    {
    }
}
