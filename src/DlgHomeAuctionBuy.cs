/// <summary>
/// Bidding for or buying a house: the house (world and number) and the price to pay.
/// </summary>
public class DlgHomeAuctionBuy : DlgPanel
{
    public UILabel _houseLabel;
    public UILabel _priceLabel;

    public void SetInfo(HOME_CONFIG localHomeData, int world_id)
    {
        if (_houseLabel != null && localHomeData != null)
        {
            _houseLabel.text = world_id + "-" + localHomeData.house_id;
        }
    }

    // round: the price the host pays.
    public void SetPrice(long round)
    {
        if (_priceLabel != null)
        {
            _priceLabel.text = round.ToString();
        }
    }
}
