using LANRAREL.Rpcdata;

/// <summary>
/// The pledges the couple is asked for by mail: a mark for the host's first flag and one for his
/// partner's, as the couple's info holds them.
/// </summary>
public class DlgMarriageInfoEngagedSendInvite : DlgPanel
{
    public UISprite _hostFirstMark;
    public UISprite _spouseFirstMark;

    public override void OnShow()
    {
        base.OnShow();
        RefreshFirstState();
    }

    public void RefreshFirstState()
    {
        UEHostMarry hostMarry = UEGlobal.GetHostMerry();
        CoupleMember couple = hostMarry != null ? hostMarry.CoupleInfo : null;
        if (couple == null)
        {
            return;
        }
        bool hostIsHusband = couple.husband == UEGlobal.GetHostPlayerID();
        sbyte hostFirst = hostIsHusband ? couple.husband_first : couple.wife_first;
        sbyte spouseFirst = hostIsHusband ? couple.wife_first : couple.husband_first;
        if (_hostFirstMark != null)
        {
            _hostFirstMark.gameObject.SetActive(hostFirst != 0);
        }
        if (_spouseFirstMark != null)
        {
            _spouseFirstMark.gameObject.SetActive(spouseFirst != 0);
        }
    }
}
