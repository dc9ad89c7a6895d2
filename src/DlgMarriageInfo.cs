/*
 * Shows the host's marriage from the couple info held by the host marry object; its button sends a
 * divorce application. When there is no couple or the status is SINGLE, each field is blanked and
 * the divorce button hidden. The divorce mark, sponsor and countdown show only while the status is
 * INDIVORCE.
 */
using LANRAREL.Rpcdata;

/// <summary>
/// The host's marriage: the husband's and the wife's names, their intimacy, and while a divorce
/// is under way a mark with who asked for it and the time left until it is done.
/// </summary>
public class DlgMarriageInfo : DlgPanel
{
    public UILabel _husbandLabel;
    public UILabel _wifeLabel;
    public UILabel _intimacyLabel;
    public UISprite _divorceMark;
    public UILabel _divorceSponsorLabel;
    public UILabel _divorceTimeLabel;
    public DlgButton _divorceButton;

    // The divorce asked for (DivorceOper's application).
    private const int DIVORCE_APPLY = 0;

    public override void OnInit()
    {
        base.OnInit();
        if (_divorceButton != null)
        {
            _divorceButton.SetOnClickCallback(OnDivorceClick);
        }
    }

    private void OnDivorceClick()
    {
        UEC2SDlv.DivorceOper(DIVORCE_APPLY);
    }

    public override void OnShow()
    {
        base.OnShow();
        RefreshMarryState();
    }

    public void RefreshMarryState()
    {
        UEHostMarry hostMarry = UEGlobal.GetHostMerry();
        CoupleMember couple = hostMarry != null ? hostMarry.CoupleInfo : null;
        // married means any status other than SINGLE, so the engagement states also fill these
        // labels.
        bool married = couple != null && couple.marry_status != (sbyte)UEPlayerDef.MARRIAGE_STATE.SINGLE;
        if (_husbandLabel != null)
        {
            _husbandLabel.text = married ? UEDataUtil.UnmarshalString(couple.husband_name) : string.Empty;
        }
        if (_wifeLabel != null)
        {
            _wifeLabel.text = married ? UEDataUtil.UnmarshalString(couple.wife_name) : string.Empty;
        }
        if (_intimacyLabel != null)
        {
            _intimacyLabel.text = married ? couple.intimacy.ToString() : string.Empty;
        }
        if (_divorceButton != null)
        {
            _divorceButton.gameObject.SetActive(married);
        }
        bool divorcing = married && couple.marry_status == (sbyte)UEPlayerDef.MARRIAGE_STATE.INDIVORCE;
        if (_divorceMark != null)
        {
            _divorceMark.gameObject.SetActive(divorcing);
        }
        if (_divorceSponsorLabel != null)
        {
            _divorceSponsorLabel.text = divorcing ? UEGlobal.GetPlayerName(couple.divorce_sponser, false) : string.Empty;
        }
        if (_divorceTimeLabel != null)
        {
            // The countdown is the divorce timeout minus the server's GMT time, cast to int. For
            // example, a timeout of 5000 and a server time of 4400 show the string for 600.
            _divorceTimeLabel.text = divorcing ? UIUtility.TimeToString((int)(couple.divorce_timeout - UEGlobal.GetGame().GetServGMTTime())) : string.Empty;
        }
    }
}
