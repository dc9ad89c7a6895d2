using LANRAREL;

/// <summary>
/// A window of one of the server's top lists: shown, it asks for its ranking's pages by the
/// ranking's id, and a cell shows an entry's rank, name and value.
/// </summary>
public abstract class DlgTopRanking : DlgRankingBase
{
    protected abstract int RankId { get; }

    public override void OnShow()
    {
        base.OnShow();
        Init(RankId);
    }

    protected override void RequestPageData(int pageIndex)
    {
        UEC2SDlv.RequestRankList(UEGlobal.GetHostPlayerID(), REQUEST_ID, pageIndex);
    }

    protected override void OnCreateScrollCell(DlgGridCell item, int index)
    {
        GetIntimeTop_Re page;
        if (!_data.TryGetValue(curIndex, out page) || page == null || index >= page.items.Count)
        {
            return;
        }
        UILabel rank = item.GetCellComponent<UILabel>(0);
        UILabel name = item.GetCellComponent<UILabel>(1);
        UILabel value = item.GetCellComponent<UILabel>(2);
        if (rank != null)
        {
            rank.text = (curIndex * PAGE_CELL_COUNT + index + 1).ToString();
        }
        if (name != null)
        {
            name.text = UEDataUtil.UnmarshalString(page.items[index].name);
        }
        if (value != null)
        {
            value.text = page.items[index].value.ToString();
        }
    }
}
