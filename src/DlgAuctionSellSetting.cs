/// <summary>
/// Putting an item of the pack up for auction: its name, the price typed, and the button that
/// asks the server to open the lot.
/// </summary>
public class DlgAuctionSellSetting : DlgPanel
{
    public UILabel _itemLabel;
    public UIInput _priceInput;
    public DlgButton _confirmButton;

    private UEIvtrItem mItem;
    private int mPackSlot = -1;

    public override void OnInit()
    {
        base.OnInit();
        _confirmButton.SetOnClickCallback(OnConfirmClick);
    }

    public void SetItem(int packSlot)
    {
        UEInventory pack = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_EQUIP_PACK);
        mPackSlot = packSlot;
        mItem = pack == null ? null : pack.GetItem(packSlot);
        _itemLabel.text = mItem == null ? string.Empty : UEDataUtil.GetItemName(mItem.Tid);
    }

    private void OnConfirmClick()
    {
        uint price;
        if (mItem == null || !uint.TryParse(_priceInput.value, out price) || price == 0)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("AUCTION_PRICE_INVALID"), DlgTipMan.MessageType.ERROR);
            return;
        }
        UEC2SDlv.AuctionOpen(mItem.Tid, (int)IVTR_TYPE.IVTR_EQUIP_PACK, (uint)mPackSlot, (uint)mItem.Count, price);
    }
}
