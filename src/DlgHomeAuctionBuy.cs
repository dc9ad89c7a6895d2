public class DlgHomeAuctionBuy : DlgPanel
{
    public void SetInfo(HOME_CONFIG localHomeData, int world_id)
    {
    }

    public void SetPrice(long round)
    {
    }
}
