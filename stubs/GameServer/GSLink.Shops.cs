// Stands in for the game server's link: the shops' answers (a red packet's record, the auction).
using System;
using LANRAREL;
using LANRAREL.Common;
using LANRAREL.Rpcdata;

public partial class GSLink
{
    // Who took how much of a packet, its luckiest receiver first among equals.
    private void OnQueryRedPacketDetail(QueryRedPacketDetail p)
    {
        GSRedPacket packet = mStore.FindRedPacket(p.packet_id);
        if (packet == null)
        {
            return;
        }
        QueryRedPacketDetail_Re re = new QueryRedPacketDetail_Re();
        re.roleid = p.roleid;
        re.packet_detail.id = (uint)packet.id;
        re.packet_detail.sender.roleid = packet.sender;
        re.packet_detail.sender.name = UEDataUtil.MarshalString(packet.sender_name);
        re.packet_detail.total_num = packet.total_count;
        re.packet_detail.received_num = packet.receivers.Count;
        foreach (GSRedPacketShare share in packet.receivers)
        {
            RedPacketReceiverInfo info = new RedPacketReceiverInfo();
            info.roleid = share.roleid;
            info.name = UEDataUtil.MarshalString(share.name);
            info.amount = share.amount;
            re.packet_detail.receiver_list.Add(info);
            if (share.amount > re.packet_detail.luckiest_receiver.amount)
            {
                re.packet_detail.luckiest_receiver = info;
            }
        }
        Send(re);
    }

    private static AuctionDetail Detail(GSLot lot)
    {
        AuctionDetail detail = new AuctionDetail();
        detail.info.auction_id = lot.id;
        detail.info.roleid = lot.seller;
        detail.info.role_name = UEDataUtil.MarshalString(lot.seller_name);
        detail.info.item_id = (uint)lot.tid;
        detail.info.count = (uint)lot.count;
        detail.info.price = lot.price;
        detail.item.id = lot.tid;
        detail.item.total_count = lot.count;
        return detail;
    }

    // The lots on sale that the filter takes.
    private RpcDataVector<AuctionDetail> Details(Predicate<GSLot> filter)
    {
        RpcDataVector<AuctionDetail> details = new RpcDataVector<AuctionDetail>();
        foreach (GSLot lot in mStore.lots.FindAll(filter))
        {
            details.Add(Detail(lot));
        }
        return details;
    }

    // The role's stall: its lots on sale.
    private void OnAuctionOpenSelfShop(AuctionOpenSelfShop p)
    {
        AuctionOpenSelfShop_Re re = new AuctionOpenSelfShop_Re();
        re.roleid = p.roleid;
        re.auction_details = Details(l => l.seller == mRole.id);
        re.auction_mails = SoldMails();
        Send(re);
    }

    // The lots whose item's name holds the text asked for, one page of all.
    private void OnAuctionListWithFilters(AuctionListWithFilters p)
    {
        string name = UEDataUtil.UnmarshalString(p.filter_namesubstr);
        AuctionListWithFilters_Re re = new AuctionListWithFilters_Re();
        re.roleid = p.roleid;
        re.auction_details = Details(l => string.IsNullOrEmpty(name) || Templates.ItemName(l.tid).Contains(name));
        re.total = re.auction_details.Count > 0 ? 1u : 0u;
        Send(re);
    }

    // The item leaves the pack for a new lot at the price asked.
    private void OnAuctionOpen(AuctionOpen p)
    {
        AuctionOpen_Re re = new AuctionOpen_Re();
        re.roleid = p.roleid;
        if (p.info.price == 0 || !mWorld.TakePackSlot(p.info.item_location, (int)p.info.item_pos, (int)p.info.item_id, (int)p.info.count))
        {
            re.retcode = (uint)NET_ERROR.ERR_ITEM_NOT_EXIST;
            Send(re);
            return;
        }
        re.auction_detail = Detail(mStore.NewLot(mRole, (int)p.info.item_id, (int)p.info.count, p.info.price));
        Send(re);
    }

    // The buyer pays the price to the seller and gets the item.
    private void OnAuctionBid(AuctionBid p)
    {
        AuctionBid_Re re = new AuctionBid_Re();
        re.roleid = p.roleid;
        GSLot lot = mStore.TakeLot(p.auction_id, mRole);
        if (lot == null)
        {
            bool poor = mStore.lots.Exists(l => l.id == p.auction_id && l.seller != mRole.id && l.price > mRole.money);
            re.retcode = (ushort)(poor ? NET_ERROR.ERR_MONEY_NOT_ENOUGH : NET_ERROR.ERR_ITEM_NOT_EXIST);
            Send(re);
            return;
        }
        GSRole seller = mStore.FindRole(lot.seller);
        if (seller != null)
        {
            seller.money += lot.price;
        }
        mWorld.Buy(lot.tid, lot.count, lot.price);
        re.info = Detail(lot).info;
        Send(re);
        Sold(lot);
    }
}
