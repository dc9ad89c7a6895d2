/// <summary>
/// The host's home: the house (world and number) and its livability, its announcement, its upkeep
/// (money paid, money next time, time), and who may visit it (couple, friends, league, team,
/// strangers).
/// </summary>
public class DlgHomeInfo : DlgPanel
{
    public UILabel _houseLabel;
    public UILabel _livabilityLabel;
    public UILabel _announceLabel;
    public UILabel _maintainMoneyLabel;
    public UILabel _nextMaintainMoneyLabel;
    public UILabel _maintainTimeLabel;
    public DlgCheckBox[] _accessChecks;

    // The money is in the upkeep pool: the upkeep shown is asked for again.
    public void OnMainTainChangeMoneyRe(UEGSS2CHomeMainTainChangeMoneyRe maintanChangeMoney)
    {
        if (maintanChangeMoney != null && maintanChangeMoney.result)
        {
            UEC2SDlv.RequestMainTainInfo();
        }
    }

    public void OnMainTainInfoUpdate(LANRAREL.HomeMaintainQuery_Re rpc)
    {
        if (rpc.retcode != 0)
        {
            return;
        }
        SetText(_maintainMoneyLabel, rpc.money.ToString());
        SetText(_nextMaintainMoneyLabel, rpc.next_maintain_money.ToString());
        SetText(_maintainTimeLabel, UIUtility.TimeToString(rpc.time));
    }

    public void OnQueryMsgReceive(LANRAREL.HomeAnnouncementQuery_Re rpc)
    {
        if (rpc.retcode == 0)
        {
            SetText(_announceLabel, UEDataUtil.UnmarshalString(rpc.data));
        }
    }

    // The announcement is saved: the one shown is asked for again.
    public void OnUpdateMsgReceive(LANRAREL.HomeAnnouncementUpdate_Re rpc)
    {
        if (rpc != null && rpc.retcode == 0)
        {
            long hostId = UEGlobal.GetHostPlayerID();
            UEC2SDlv.QueryHomeBoard(hostId, hostId);
        }
    }

    public void OnVisitSettingMsgReceive(LANRAREL.HomeAccessUpdate_Re rpc)
    {
        if (rpc.retcode != 0 || _accessChecks == null || _accessChecks.Length < 5)
        {
            return;
        }
        _accessChecks[0].SetChecked(rpc.is_couple != 0, false);
        _accessChecks[1].SetChecked(rpc.is_friend != 0, false);
        _accessChecks[2].SetChecked(rpc.is_league != 0, false);
        _accessChecks[3].SetChecked(rpc.is_team != 0, false);
        _accessChecks[4].SetChecked(rpc.is_strange != 0, false);
    }

    public void UpdateHostHomeInfo()
    {
        UEHomeLandMan homeMan = UEGlobal.GetHomelandMan();
        UEHomeLandMan.HostHouseInfo house = homeMan == null ? null : homeMan.GetHostHomeInfo();
        if (house == null)
        {
            return;
        }
        SetText(_houseLabel, house.world_id + "-" + house.house_id);
        SetText(_livabilityLabel, homeMan.GetHostHomeLivable().ToString());
    }

    private void SetText(UILabel label, string text)
    {
        if (label != null)
        {
            label.text = text;
        }
    }
}
