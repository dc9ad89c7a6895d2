using System.Collections.Generic;
public class DlgAuctionSell : DlgPanel
{
    public void AuctionClose(uint auction_id, ushort mail_id)
    {
    }

    public void AuctionOpen(UEAuctionMan.AuctionInfo info)
    {
    }

    public void AuctionPutBag(ushort mail_id)
    {
    }

    public void AuctionReOpen(UEAuctionMan.AuctionInfo info)
    {
    }

    public void SetAuctionInfo(System.Collections.Generic.List<UEAuctionMan.AuctionInfo> infolist)
    {
    }
}
