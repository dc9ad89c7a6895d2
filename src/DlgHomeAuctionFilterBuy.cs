public class DlgHomeAuctionFilterBuy : DlgPanel
{
    public void ReFresh()
    {
    }

    public void SetHomeAllHouseData(UEGSS2CHomeInvertoryQueryRe homeInvertory)
    {
    }
}
