using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The auction search: one cell a lot found, with its item, count, price and seller; a mark shows
/// while the mail holds an auction mail for the buyer. Shown, it asks the last search again (all
/// lots the first time); the chosen lot is bought with the buy button.
/// </summary>
public class DlgAuctionFilter : DlgPanel
{
    public DlgScrollView _auctionView;
    public GameObject _mailMark;
    public DlgButton _buyButton;
    public DlgButton _searchButton;

    private List<LANRAREL.Rpcdata.AuctionDetail> mDetails = new List<LANRAREL.Rpcdata.AuctionDetail>();

    public override void OnInit()
    {
        base.OnInit();
        _buyButton.SetOnClickCallback(OnBuyClick);
        _searchButton.SetOnClickCallback(delegate () { UEGlobal.GetUIMan().OpenDialog<DlgAuctionSearch>(false); });
    }

    public override void OnShow()
    {
        base.OnShow();
        UEAuctionMan auctionMan = UEGlobal.GetAuctionMan();
        if (auctionMan == null)
        {
            return;
        }
        if (auctionMan.LastSearch == null)
        {
            auctionMan.LastSearch = new LANRAREL.AuctionListWithFilters();
            auctionMan.LastSearch.roleid = UEGlobal.GetHostPlayerID();
        }
        auctionMan.AuctionSearch();
    }

    private void OnBuyClick()
    {
        DlgGridCell cell = _auctionView.GetSelectedCell();
        if (cell != null && _auctionView.CurSelectlIndex < mDetails.Count)
        {
            UEC2SDlv.AuctionBid(mDetails[_auctionView.CurSelectlIndex].info.auction_id);
        }
    }

    // The bought lot leaves the list with the search that follows; the choice is cleared.
    public void BuyOk()
    {
        if (_auctionView != null)
        {
            _auctionView.SelectCell(-1, false);
        }
        CheckAuctionMail();
    }

    public void CheckAuctionMail()
    {
        UEMailMan mailMan = UEGlobal.GetMailMan();
        bool hasMail = false;
        if (mailMan != null)
        {
            foreach (LANRAREL.Rpcdata.MailHeader header in mailMan.GetMailHeaders().Values)
            {
                hasMail |= header.sender == (long)UEPrtclAuction.MAIL_SENDER_TYPE.MAILBOX_AUCTION_BUYER;
            }
        }
        if (_mailMark != null)
        {
            _mailMark.SetActive(hasMail);
        }
    }

    public void SetAuctionInfo(List<LANRAREL.Rpcdata.AuctionDetail> auctionInfoList)
    {
        mDetails = auctionInfoList != null ? auctionInfoList : new List<LANRAREL.Rpcdata.AuctionDetail>();
        if (_auctionView != null)
        {
            _auctionView.Init(mDetails.Count, OnAuctionCellCreate, OnAuctionCellSelect);
            _auctionView.UpdateView();
        }
    }

    // The lot chosen is asked for again: one gone since the list came is refused.
    private void OnAuctionCellSelect(DlgGridCell cell, int index)
    {
        UEC2SDlv.AuctionGetInfoById(mDetails[index].info.auction_id);
    }

    private void OnAuctionCellCreate(DlgGridCell cell, int index)
    {
        LANRAREL.Rpcdata.AuctionInfo info = mDetails[index].info;
        UILabel name = cell.GetCellComponent<UILabel>(0);
        UILabel count = cell.GetCellComponent<UILabel>(1);
        UILabel price = cell.GetCellComponent<UILabel>(2);
        UILabel seller = cell.GetCellComponent<UILabel>(3);
        if (name != null)
        {
            name.text = UEDataUtil.GetItemName(info.item_id);
        }
        if (count != null)
        {
            count.text = info.count.ToString();
        }
        if (price != null)
        {
            price.text = info.price.ToString();
        }
        if (seller != null)
        {
            seller.text = UEDataUtil.UnmarshalString(info.role_name);
        }
    }
}
