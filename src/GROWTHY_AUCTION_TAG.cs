/// <summary>
/// GROWTHY auction tags: SELL 0, BUY 1 and CANCEL 2.
/// </summary>
public enum GROWTHY_AUCTION_TAG
{
    SELL = 0,
    BUY = 1,
    CANCEL = 2,
}
