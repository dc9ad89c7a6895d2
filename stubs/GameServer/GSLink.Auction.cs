// Stands in for the game server's link: the auction's lot taken back by its seller, one lot by its
// id, and the seller told when his lot is bought, and of his money.
using LANRAREL;
using LANRAREL.Common;
using LANRAREL.Rpcdata;

public partial class GSLink
{
    // The seller's own lot on sale leaves the auction, its item back in his pack.
    private void OnAuctionClose(AuctionClose p)
    {
        AuctionClose_Re re = new AuctionClose_Re();
        re.roleid = p.roleid;
        re.auction_id = p.auction_id;
        GSLot lot = mStore.lots.Find(l => l.id == p.auction_id && l.seller == mRole.id);
        mStore.lots.Remove(lot);
        if (lot == null)
        {
            re.retcode = (ushort)NET_ERROR.ERR_ITEM_NOT_EXIST;
            Send(re);
            return;
        }
        mWorld.GiveItem(lot.tid, lot.count);
        Send(re);
    }

    // The lot on sale with the id asked.
    private void OnAuctionGet(AuctionGet p)
    {
        AuctionGet_Re re = new AuctionGet_Re();
        re.roleid = p.roleid;
        RpcDataVector<AuctionDetail> found = Details(l => l.id == p.auctionid);
        if (found.Count == 0)
        {
            re.retcode = (uint)NET_ERROR.ERR_ITEM_NOT_EXIST;
        }
        else
        {
            re.auction_detail = found[0];
        }
        Send(re);
    }

    // The lot bought is kept as its seller's sold lot, and the seller, in the world, is told.
    private void Sold(GSLot lot)
    {
        mStore.sold_lots.Add(lot);
        GSLink seller = mServer.FindLink(lot.seller);
        if (seller != null)
        {
            AuctionNotify notify = new AuctionNotify();
            notify.roleid = lot.seller;
            seller.Send(notify);
            seller.mWorld.SendMoney();
        }
    }

    // The role's sold lots, as the auction's mails from the seller's side: the item and the money
    // it brought.
    private RpcDataVector<Mail> SoldMails()
    {
        RpcDataVector<Mail> mails = new RpcDataVector<Mail>();
        foreach (GSLot lot in mStore.sold_lots.FindAll(l => l.seller == mRole.id))
        {
            Mail mail = new Mail();
            mail.header.id = (ushort)lot.id;
            mail.header.sender = (long)UEPrtclAuction.MAIL_SENDER_TYPE.MAILBOX_AUCTION_SELLER;
            mail.header.receiver = lot.seller;
            RoleItem item = new RoleItem();
            item.id = lot.tid;
            item.total_count = lot.count;
            mail.attach_objs.Add(item);
            mail.attach_money = lot.price;
            mails.Add(mail);
        }
        return mails;
    }
}
