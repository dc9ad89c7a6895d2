/// <summary>
/// The players by their camp battle's points.
/// </summary>
public class DlgRankCampPersonal : DlgRankingBase
{
    public const int RANK_ID = 2018;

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
