/// <summary>
/// The host's home: the house (world and number) and its livability, its announcement, its upkeep
/// (money paid, money next time, time), and who may visit it (couple, friends, league, team,
/// strangers). Shown, it asks for the announcement and the access; the announcement typed is saved,
/// a check sent, and a button opens the visitors' board.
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
    public UIInput _announceInput;
    public DlgButton _announceButton;
    public DlgButton _boardButton;

    public override void OnInit()
    {
        base.OnInit();
        _announceButton.SetOnClickCallback(OnAnnounceClick);
        _boardButton.SetOnClickCallback(OnBoardClick);
        for (int i = 0; i < _accessChecks.Length; i++)
        {
            _accessChecks[i].SetOnCheckCallback(OnAccessCheck);
        }
    }

    public override void OnShow()
    {
        base.OnShow();
        long hostId = UEGlobal.GetHostPlayerID();
        UpdateHostHomeInfo();
        UEC2SDlv.QueryHomeBoard(hostId, hostId);
        UEC2SDlv.QueryHomeAccessControl();
    }

    private void OnAnnounceClick()
    {
        UEC2SDlv.UpdateHomeBoard(UEGlobal.GetHostPlayerID(), _announceInput.value);
    }

    private void OnBoardClick()
    {
        UEGlobal.GetUIMan().OpenDialog<DlgHomeBoard>(false).SetOwner(UEGlobal.GetHostPlayerID());
    }

    // Who may visit is sent as checked (the couple always may).
    private void OnAccessCheck(bool isChecked)
    {
        UEC2SDlv.UpdateHomeAccessControl(_accessChecks[1].IsChecked(), _accessChecks[3].IsChecked(), _accessChecks[2].IsChecked(), _accessChecks[4].IsChecked());
    }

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
