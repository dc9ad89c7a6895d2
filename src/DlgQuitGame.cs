using UnityEngine;

/// <summary>
/// The window of the back key: it quits the game, and in the world it also goes back to the role
/// list or to the login, as the server's answer to the logout request says.
/// </summary>
public class DlgQuitGame : DlgPanel
{
    public DlgButton _quitButton;
    public DlgButton _reselRoleButton;
    public DlgButton _backLoginButton;

    public override void OnInit()
    {
        base.OnInit();

        _quitButton.SetOnClickCallback(OnQuitButtonClick);
        _reselRoleButton.SetOnClickCallback(OnReselRoleButtonClick);
        _backLoginButton.SetOnClickCallback(OnBackLoginButtonClick);
    }

    public override void OnShow()
    {
        base.OnShow();

        bool inGame = UEMainFrame.Get().ClientState == UEMainFrame.CLIENT_STATE.GAMEGAME;
        _reselRoleButton.Show(inGame);
        _backLoginButton.Show(inGame);
    }

    void OnQuitButtonClick()
    {
        Close();
        UEGlobal.ExitGame();
        Application.Quit();
    }

    void OnReselRoleButtonClick()
    {
        Close();
        UEC2SDlv.PlayerLogout(UENetDef.LOGOUT_TYPE.LOGOUT_HALF);
    }

    void OnBackLoginButtonClick()
    {
        Close();
        UEC2SDlv.PlayerLogout(UENetDef.LOGOUT_TYPE.LOGOUT_FULL);
    }
}
