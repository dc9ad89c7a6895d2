/*
 * Shows the host's engagement from the couple info: the partner's name, the wedding index, and a
 * button that calls RemoveEngagedMent with the cancel value. Any status other than SINGLE counts
 * as engaged; with no engagement, the labels are blanked and the button hidden. While the status
 * is REMOVE_ENGAGED, it shows a mark, the sponsor's name and the time left until
 * remove_eng_timeout, measured from the server's GMT time.
 */
using LANRAREL.Rpcdata;

/// <summary>
/// The host's engagement: his partner, the wedding chosen, and while the engagement is being
/// removed a mark with who asked for it and the time left until it is removed.
/// </summary>
public class DlgMarriageInfoEngagedWedding : DlgPanel
{
    public UILabel _partnerLabel;
    public UILabel _weddingLabel;
    public UISprite _removeMark;
    public UILabel _removeSponsorLabel;
    public UILabel _removeTimeLabel;
    public DlgButton _removeButton;

    // The engagement called off (RemoveEngagedMent's cancel).
    private const int REMOVE_CANCEL = 0;

    public override void OnInit()
    {
        base.OnInit();
        if (_removeButton != null)
        {
            _removeButton.SetOnClickCallback(OnRemoveClick);
        }
    }

    private void OnRemoveClick()
    {
        UEC2SDlv.RemoveEngagedMent(REMOVE_CANCEL);
    }

    public override void OnShow()
    {
        base.OnShow();
        Refresh();
    }

    public void Refresh()
    {
        UEHostMarry hostMarry = UEGlobal.GetHostMerry();
        CoupleMember couple = hostMarry != null ? hostMarry.CoupleInfo : null;
        bool engaged = couple != null && couple.marry_status != (sbyte)UEPlayerDef.MARRIAGE_STATE.SINGLE;
        if (_partnerLabel != null)
        {
            // The partner is the wife when the host's ID matches the husband field; otherwise it
            // is the husband.
            _partnerLabel.text = engaged ? UEDataUtil.UnmarshalString(couple.husband == UEGlobal.GetHostPlayerID() ? couple.wife_name : couple.husband_name) : string.Empty;
        }
        if (_weddingLabel != null)
        {
            _weddingLabel.text = engaged ? couple.wedding_index.ToString() : string.Empty;
        }
        if (_removeButton != null)
        {
            _removeButton.gameObject.SetActive(engaged);
        }
        bool removing = engaged && couple.marry_status == (sbyte)UEPlayerDef.MARRIAGE_STATE.REMOVE_ENGAGED;
        if (_removeMark != null)
        {
            _removeMark.gameObject.SetActive(removing);
        }
        if (_removeSponsorLabel != null)
        {
            _removeSponsorLabel.text = removing ? UEGlobal.GetPlayerName(couple.remove_eng_sponser, false) : string.Empty;
        }
        if (_removeTimeLabel != null)
        {
            // For example, a timeout of 9000 and a server time of 8100 give the time string for
            // 900.
            _removeTimeLabel.text = removing ? UIUtility.TimeToString((int)(couple.remove_eng_timeout - UEGlobal.GetGame().GetServGMTTime())) : string.Empty;
        }
    }
}
