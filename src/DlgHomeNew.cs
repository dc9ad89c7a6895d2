/// <summary>
/// A house looked at: its world, number, state and price, and its owner's announcement.
/// </summary>
public class DlgHomeNew : DlgPanel
{
    public UILabel _houseLabel;
    public UILabel _stateLabel;
    public UILabel _priceLabel;
    public UILabel _announceLabel;

    /// <summary>
    /// Fills only the house, state and price; the announcement comes through OnQueryMsgReceive, so
    /// the two replies may arrive in either order.
    /// </summary>
    public void OnHouseInfoReceive(UEGSS2CHomeGetHouseInfoRE homeHouseInfo)
    {
        if (homeHouseInfo == null || homeHouseInfo.info == null)
        {
            return;
        }
        SetText(_houseLabel, homeHouseInfo.info.world_id + "-" + homeHouseInfo.info.house_id);
        SetText(_stateLabel, homeHouseInfo.info.house_state.ToString());
        SetText(_priceLabel, homeHouseInfo.info.price.ToString());
    }

    public void OnQueryMsgReceive(LANRAREL.HomeAnnouncementQuery_Re rpc)
    {
        // A nonzero retcode leaves the announcement already shown in place.
        if (rpc.retcode == 0)
        {
            SetText(_announceLabel, UEDataUtil.UnmarshalString(rpc.data));
        }
    }

    /// <summary>
    /// A label left unassigned on the panel is skipped.
    /// </summary>
    private void SetText(UILabel label, string text)
    {
        if (label != null)
        {
            label.text = text;
        }
    }
}
