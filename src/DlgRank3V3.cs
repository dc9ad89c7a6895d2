/// <summary>
/// The players by 3V3 arena wins.
/// </summary>
public class DlgRank3V3 : DlgRankingBase
{
    public const int RANK_ID = 8002;

    public override void OnShow()
    {
        base.OnShow();
        Init(RANK_ID);
    }

    protected override void RequestPageData(int pageIndex)
    {
        UEC2SDlv.RequestRankList(UEGlobal.GetHostPlayerID(), REQUEST_ID, pageIndex);
    }

    protected override void OnCreateScrollCell(DlgGridCell item, int index)
    {
        ShowTopItem(item, index);
    }
}
