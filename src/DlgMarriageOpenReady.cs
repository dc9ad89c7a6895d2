/// <summary>
/// The wedding about to open. The host who asked for it waits for his partner; the partner asked
/// answers with the yes or the no button, which replies to the server's call and closes.
/// </summary>
public class DlgMarriageOpenReady : DlgPanel
{
    public UILabel _spouseLabel;
    public UISprite _waitingMark;
    public DlgButton _yesButton;
    public DlgButton _noButton;

    // What MarryRqset answers: yes, or no.
    private const int ANSWER_YES = 0;
    private const int ANSWER_NO = 1;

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

    public void SetInfo(bool isRequestor, int rpcId)
    {
        mRpcId = rpcId;
        UEHostMarry hostMarry = UEGlobal.GetHostMerry();
        if (_spouseLabel != null)
        {
            _spouseLabel.text = hostMarry != null ? UEGlobal.GetPlayerName(hostMarry.GetSpouseID(), false) : string.Empty;
        }
        if (_waitingMark != null)
        {
            _waitingMark.gameObject.SetActive(isRequestor);
        }
        if (_yesButton != null)
        {
            _yesButton.Show(!isRequestor);
        }
        if (_noButton != null)
        {
            _noButton.Show(!isRequestor);
        }
    }

    private void OnYesClick()
    {
        UEC2SDlv.MarryRqset(ANSWER_YES, mRpcId);
        Close();
    }

    private void OnNoClick()
    {
        UEC2SDlv.MarryRqset(ANSWER_NO, mRpcId);
        Close();
    }
}
