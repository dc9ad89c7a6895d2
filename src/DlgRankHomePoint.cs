/// <summary>
/// The players by their homes' points.
/// </summary>
public class DlgRankHomePoint : DlgRankingBase
{
    public const int RANK_ID = 2017;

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
