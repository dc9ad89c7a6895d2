using System.Collections.Generic;
public class DlgAuctionFilter : DlgPanel
{
    public void BuyOk()
    {
    }

    public void CheckAuctionMail()
    {
    }

    public void SetAuctionInfo(System.Collections.Generic.List<LANRAREL.Rpcdata.AuctionDetail> auctionInfoList)
    {
    }
}
