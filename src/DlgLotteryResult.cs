/// <summary>
/// What a lucky draw gave: the item drawn and its count.
/// </summary>
public class DlgLotteryResult : DlgPanel
{
    public UILabel _itemLabel;

    public void SetResult(UEGSS2CLuckyDrawResult result)
    {
        _itemLabel.text = UEDataUtil.GetItemName((uint)result.item_tid) + " x" + result.item_count;
    }
}
