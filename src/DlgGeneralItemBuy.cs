/// <summary>
/// Buys at once, from the shop, an item that the host lacks: the item, the number to buy (one
/// unless the caller names it) and a buy button that sends the fast shopping command.
/// </summary>
public class DlgGeneralItemBuy : DlgPanel
{
    public DlgInventoryItem _item;
    public UILabel _nameLabel;
    public UILabel _countLabel;
    public DlgButton _buyButton;

    private uint mItemId = 0;
    private int mCount = 1;

    public override void OnInit()
    {
        base.OnInit();

        if (_buyButton != null)
        {
            _buyButton.SetOnClickCallback(OnBuyButtonClick);
        }
    }

    public void InitData(uint itemId)
    {
        InitData(itemId, 1);
    }

    // count: how many to buy; below one buys one.
    public void InitData(uint itemId, int count)
    {
        mItemId = itemId;
        mCount = count > 0 ? count : 1;

        if (_item != null)
        {
            _item.SetItem(itemId, mCount);
        }

        if (_nameLabel != null)
        {
            DataMan dataMan = UEGlobal.GetDataMan();
            _nameLabel.text = dataMan != null ? dataMan.GetNameByID(ID_SPACE.ID_SPACE_ESSENCE, itemId) : string.Empty;
        }

        if (_countLabel != null)
        {
            _countLabel.text = mCount.ToString();
        }
    }

    // The item bought comes into the pack; the dialog's work is done.
    public void BuySucceed()
    {
        Close();
    }

    private void OnBuyButtonClick()
    {
        if (mItemId > 0)
        {
            UEC2SCmd.CmdFastShopping(mItemId, mCount);
        }
    }
}
