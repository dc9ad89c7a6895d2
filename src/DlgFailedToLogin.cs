/// <summary>
/// Tells why the link to the server was lost, with one button: in the RECONNET state it connects
/// again, in the BACK_TO_LOGIN state it goes back to the login.
/// </summary>
public class DlgFailedToLogin : DlgPanel
{
    public enum RECONNET_STATE
    {
        RECONNET,
        BACK_TO_LOGIN,
    }

    public UILabel _reasonLabel;
    public DlgButton _okButton;

    private RECONNET_STATE mState = RECONNET_STATE.BACK_TO_LOGIN;

    public override void OnInit()
    {
        base.OnInit();

        if (_okButton != null)
        {
            _okButton.SetOnClickCallback(OnOkButtonClick);
        }
    }

    public void SetErrorReason(string sErrorTip)
    {
        if (_reasonLabel != null)
        {
            _reasonLabel.text = sErrorTip;
        }
    }

    public void SetWaitState(RECONNET_STATE state)
    {
        mState = state;
    }

    // Offers the way back that the state allows, on the button.
    public void Reconnect()
    {
        if (_okButton != null)
        {
            _okButton.Show(true);
        }
    }

    private void OnOkButtonClick()
    {
        Close();

        UESession session = UEGlobal.GetSession();
        if (session == null)
        {
            return;
        }

        if (mState == RECONNET_STATE.RECONNET)
        {
            session.DoReconnect();
        }
        else
        {
            session.DoBackToLogin();
        }
    }
}
