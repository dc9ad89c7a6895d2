/*
 * OnShow asks the server for every camp's boom info. SetBoomInfo writes the two answers into their
 * labels, and ShowContent reveals the content node. Each join button sends a join request for its
 * own camp: the first button for camp A and the second for camp B.
 */
using UnityEngine;

/// <summary>
/// Joining a camp: its content shows once the camps' info came, with each camp's boom.
/// </summary>
public class DlgJoinTheCamp : DlgPanel
{
    public GameObject _content;
    public UILabel _firstBoomLabel;
    public UILabel _secondBoomLabel;
    public DlgButton _joinFirstButton;
    public DlgButton _joinSecondButton;

    public override void OnInit()
    {
        base.OnInit();
        if (_joinFirstButton != null)
        {
            _joinFirstButton.SetOnClickCallback(delegate { UEC2SDlv.JoinCamp(UECampBattleMan.CAMP_ENUM.CAMP_A); });
        }
        if (_joinSecondButton != null)
        {
            _joinSecondButton.SetOnClickCallback(delegate { UEC2SDlv.JoinCamp(UECampBattleMan.CAMP_ENUM.CAMP_B); });
        }
    }

    public override void OnShow()
    {
        base.OnShow();
        UEC2SDlv.GetAllCampBoomInfo();
    }

    public void SetBoomInfo(LANRAREL.Rpcdata.CampBoomInfo firstInfo, LANRAREL.Rpcdata.CampBoomInfo secondInfo)
    {
        // A null info leaves that camp's label with its earlier text.
        if (_firstBoomLabel != null && firstInfo != null)
        {
            _firstBoomLabel.text = firstInfo.boom.ToString();
        }
        if (_secondBoomLabel != null && secondInfo != null)
        {
            _secondBoomLabel.text = secondInfo.boom.ToString();
        }
    }

    public void ShowContent()
    {
        if (_content != null)
        {
            _content.SetActive(true);
        }
    }
}
