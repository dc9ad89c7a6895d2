using System.Collections.Generic;

/// <summary>
/// The host's auction: its own listings (on sale, sold, taken off) as cells, the search's page,
/// and whether something of its was sold since it last looked.
/// </summary>
public class UEAuctionMan
{
    public enum AUCTIONCELL_STATE
    {
        SELL,
        SOLD,
        OFF,
    }

    /// <summary>
    /// One cell of the host's shop: an auction on sale, or the mail that a sold or taken-off one
    /// left.
    /// </summary>
    public class AuctionInfo
    {
        public AUCTIONCELL_STATE state;
        public uint AuctionId;
        public ushort MailId;
        public uint ItemId;
        public int Count;
        public uint Price;
        public long EndTime;
        public long Money;
        public LANRAREL.Rpcdata.AuctionDetail Detail;
        public LANRAREL.Rpcdata.Mail Mail;
    }

    public List<AuctionInfo> AuctionList = new List<AuctionInfo>();
    public int HostBarlock;
    public uint CurPage;
    public uint TotalPage;
    public bool HaveSoldAuction;
    // The last search asked for (set by who searches); paging asks it again from CurPage.
    public LANRAREL.AuctionListWithFilters LastSearch;

    public AuctionInfo GetAuctionInfo(LANRAREL.Rpcdata.AuctionDetail detail, AUCTIONCELL_STATE state)
    {
        AuctionInfo info = new AuctionInfo();
        info.state = state;
        info.Detail = detail;
        if (detail != null && detail.info != null)
        {
            info.AuctionId = detail.info.auction_id;
            info.ItemId = detail.info.item_id;
            info.Count = (int)detail.info.count;
            info.Price = detail.info.price;
            info.EndTime = detail.info.end_time;
        }
        return info;
    }

    public AuctionInfo GetAuctionInfo(LANRAREL.Rpcdata.Mail mail, AUCTIONCELL_STATE state)
    {
        AuctionInfo info = new AuctionInfo();
        info.state = state;
        info.Mail = mail;
        if (mail != null)
        {
            if (mail.header != null)
                info.MailId = mail.header.id;
            info.Money = mail.attach_money;
            if (mail.attach_objs != null && mail.attach_objs.Count > 0)
            {
                LANRAREL.Rpcdata.RoleItem item = mail.attach_objs[0] as LANRAREL.Rpcdata.RoleItem;
                if (item != null)
                {
                    info.ItemId = (uint)item.id;
                    info.Count = item.total_count;
                }
            }
        }
        return info;
    }

    /// <summary>
    /// Asks the last search again at the current page.
    /// </summary>
    public void AuctionSearch()
    {
        if (LastSearch == null)
            return;
        LastSearch.begin = CurPage;
        UEC2SDlv.AuctionGetListWithFilters(LastSearch);
    }

    /// <summary>
    /// Whether a sold cell is still waiting in the shop.
    /// </summary>
    public void CheckHaveSoldAuciton()
    {
        HaveSoldAuction = AuctionList.Exists(delegate(AuctionInfo a) { return a.state == AUCTIONCELL_STATE.SOLD; });
    }
}
