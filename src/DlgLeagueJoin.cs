public class DlgLeagueJoin : DlgPanel
{
    public void Init(LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.LeagueBasicInfo> leagues, uint pageNum, uint pageTotal)
    {
    }
}
