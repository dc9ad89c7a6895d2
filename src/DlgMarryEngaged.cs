/// <summary>
/// A proposal. Proposed to, the host sees who proposes and answers with the yes or the no button,
/// which replies to the server's call and closes; proposing, he waits once it is sent; when the
/// engagement is made, the partner's name shows with a mark.
/// </summary>
public class DlgMarryEngaged : DlgPanel
{
    public UILabel _nameLabel;
    public UISprite _waitingMark;
    public UISprite _successMark;
    public DlgButton _yesButton;
    public DlgButton _noButton;

    // What EngagedRqst answers: yes, or no.
    private const int ANSWER_YES = 0;
    private const int ANSWER_NO = 1;

    private long mRequestor;
    private int mRpcId;

    public override void OnInit()
    {
        base.OnInit();
        if (_yesButton != null)
        {
            _yesButton.SetOnClickCallback(OnYesClick);
        }
        if (_noButton != null)
        {
            _noButton.SetOnClickCallback(OnNoClick);
        }
    }

    // The partner's name comes with the couple's info, which is kept before this is called.
    public void EngageSuccess(long spouseId)
    {
        UEHostMarry hostMarry = UEGlobal.GetHostMerry();
        if (_nameLabel != null && hostMarry != null && hostMarry.CoupleInfo != null)
        {
            LANRAREL.Rpcdata.CoupleMember couple = hostMarry.CoupleInfo;
            _nameLabel.text = (spouseId == couple.husband ? couple.husband_name : couple.wife_name).getString("UNICODE");
        }
        ShowState(false, false, true);
    }

    public void SendSuccess()
    {
        ShowState(false, true, false);
    }

    public void SetInfo(bool isSender, long requestor, int rpcId)
    {
        mRequestor = requestor;
        mRpcId = rpcId;
        if (_nameLabel != null)
        {
            _nameLabel.text = UEGlobal.GetPlayerName(mRequestor, true);
        }
        ShowState(!isSender, false, false);
    }

    // A proposer out of sight is named once the server answers for his name.
    void Update()
    {
        if (_nameLabel != null && string.IsNullOrEmpty(_nameLabel.text) && mRequestor != 0)
        {
            _nameLabel.text = UEGlobal.GetPlayerName(mRequestor, false);
        }
    }

    private void ShowState(bool answering, bool waiting, bool engaged)
    {
        if (_yesButton != null)
        {
            _yesButton.Show(answering);
        }
        if (_noButton != null)
        {
            _noButton.Show(answering);
        }
        if (_waitingMark != null)
        {
            _waitingMark.gameObject.SetActive(waiting);
        }
        if (_successMark != null)
        {
            _successMark.gameObject.SetActive(engaged);
        }
    }

    private void OnYesClick()
    {
        UEC2SDlv.EngagedRqst(ANSWER_YES, mRpcId);
        Close();
    }

    private void OnNoClick()
    {
        UEC2SDlv.EngagedRqst(ANSWER_NO, mRpcId);
        Close();
    }
}
