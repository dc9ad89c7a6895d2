/// <summary>
/// Buying a house: the host's own house (world and number) and its state, as the server last
/// synced them.
/// </summary>
public class DlgHomeAuctionFilterBuy : DlgPanel
{
    public UILabel _hostHouseLabel;
    public UILabel _hostStateLabel;

    public override void OnShow()
    {
        base.OnShow();
        ReFresh();
    }

    public void ReFresh()
    {
        UEHomeLandMan homeMan = UEGlobal.GetHomelandMan();
        UEHomeLandMan.HostHouseInfo house = homeMan == null ? null : homeMan.GetHostHomeInfo();
        if (house == null)
        {
            return;
        }
        if (_hostHouseLabel != null)
        {
            _hostHouseLabel.text = house.world_id + "-" + house.house_id;
        }
        if (_hostStateLabel != null)
        {
            _hostStateLabel.text = house.house_state.ToString();
        }
    }

    public void SetHomeAllHouseData(UEGSS2CHomeInvertoryQueryRe homeInvertory)
    {
    }
}
