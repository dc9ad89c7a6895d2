using System.Collections.Generic;

/// <summary>
/// The host's auction stall: one cell a lot with its item, count, price and state (on sale, sold,
/// taken off, a sold one with the money it brought); the server's answers put a lot up, up again,
/// off, or into the bag. Shown, it asks the server for the stall; its button takes the chosen lot
/// on sale off.
/// </summary>
public class DlgAuctionSell : DlgPanel
{
    public DlgScrollView _auctionView;
    public DlgButton _closeButton;

    private List<UEAuctionMan.AuctionInfo> mInfos = new List<UEAuctionMan.AuctionInfo>();

    public override void OnInit()
    {
        base.OnInit();
        _closeButton.SetOnClickCallback(OnCloseClick);
    }

    public override void OnShow()
    {
        base.OnShow();
        UEC2SDlv.AuctionOpenSelfShop();
    }

    // The chosen lot on sale is taken back.
    private void OnCloseClick()
    {
        int index = _auctionView.CurSelectlIndex;
        if (index >= 0 && index < mInfos.Count && mInfos[index].state == UEAuctionMan.AUCTIONCELL_STATE.SELL)
        {
            UEC2SDlv.AucionClose(mInfos[index].AuctionId);
        }
    }

    // The item of the pack slot is to be put up: its price is set next.
    public void SellItem(int packSlot)
    {
        if (packSlot >= 0)
        {
            UEGlobal.GetUIMan().OpenDialog<DlgAuctionSellSetting>(false).SetItem(packSlot);
        }
    }

    // A lot on sale taken off comes back as a mail.
    public void AuctionClose(uint auction_id, ushort mail_id)
    {
        UEAuctionMan.AuctionInfo info = mInfos.Find(delegate(UEAuctionMan.AuctionInfo a) { return a.state == UEAuctionMan.AUCTIONCELL_STATE.SELL && a.AuctionId == auction_id; });
        if (info != null)
        {
            info.state = UEAuctionMan.AUCTIONCELL_STATE.OFF;
            info.MailId = mail_id;
        }
        UpdateView();
    }

    public void AuctionOpen(UEAuctionMan.AuctionInfo info)
    {
        mInfos.Add(info);
        UpdateView();
    }

    public void AuctionPutBag(ushort mail_id)
    {
        mInfos.RemoveAll(delegate(UEAuctionMan.AuctionInfo a) { return a.state != UEAuctionMan.AUCTIONCELL_STATE.SELL && a.MailId == mail_id; });
        UpdateView();
    }

    // The lot put up again replaces the mail it came from.
    public void AuctionReOpen(UEAuctionMan.AuctionInfo info)
    {
        int index = mInfos.FindIndex(delegate(UEAuctionMan.AuctionInfo a) { return a.state != UEAuctionMan.AUCTIONCELL_STATE.SELL && a.MailId == info.MailId; });
        if (index >= 0)
        {
            mInfos[index] = info;
        }
        else
        {
            mInfos.Add(info);
        }
        UpdateView();
    }

    public void SetAuctionInfo(List<UEAuctionMan.AuctionInfo> infolist)
    {
        mInfos = infolist != null ? infolist : new List<UEAuctionMan.AuctionInfo>();
        UpdateView();
    }

    private void UpdateView()
    {
        if (_auctionView != null)
        {
            _auctionView.Init(mInfos.Count, OnAuctionCellCreate);
            _auctionView.UpdateView();
        }
    }

    private void OnAuctionCellCreate(DlgGridCell cell, int index)
    {
        UEAuctionMan.AuctionInfo info = mInfos[index];
        UILabel name = cell.GetCellComponent<UILabel>(0);
        UILabel count = cell.GetCellComponent<UILabel>(1);
        UILabel price = cell.GetCellComponent<UILabel>(2);
        UILabel state = cell.GetCellComponent<UILabel>(3);
        if (name != null)
        {
            name.text = UEDataUtil.GetItemName(info.ItemId);
        }
        if (count != null)
        {
            count.text = info.Count.ToString();
        }
        if (price != null)
        {
            price.text = info.state == UEAuctionMan.AUCTIONCELL_STATE.SOLD ? info.Money.ToString() : info.Price.ToString();
        }
        if (state != null)
        {
            state.text = UEGlobal.GetString("AUCTION_STATE_" + info.state);
        }
    }
}
