/*
 * Runs the login dialog: it wires the buttons at init, restores the saved account name and server
 * choice, and on login goes through either the channel SDK or the plain account/password path
 * before opening the game session and starting the login wait. When a channel SDK is used, Tick
 * polls the SDK each frame, retries init and login on millisecond counters, and shows or hides the
 * Southeast and post-login nodes to match. State is shared through the SDKMan singleton flags and
 * the server list manager's selection and NeedOpenDlgServer flag, which LoadUserMsgFromLocal, the
 * login click and Tick all read. OnInit sets the counter periods, so it has to run before Tick.
 */
using UnityEngine;

public class DlgLogin : DlgPanel
{
    /// <summary>
    /// Both GetUIAsset in OnInit and ReleaseAsset in OnClose use this same path together with the
    /// OnTextureLoaded callback, so the release matches the load.
    /// </summary>
    public static string LOGIN_TEXTURE_PATH = "Interface&Atlas&Textures&Texture_BG&Login_logo_ico";
    public UIInput _account;
    public UIInput _password;
    public DlgButton _loginButton;
    public DlgButton _registerButton;
    public DlgButton _chooseSeverButton;
    public UILabel _curServer;
    public DlgContainer _mainLogin;
    public UITexture _loginLogo;

    public GameObject ForPCNode;
    public GameObject ForNormalNode;
    public GameObject ForSouthEastNode;
    public DlgButton LoginGuestButton;
    public DlgButton LoginLineButton;
    public DlgButton LoginGoogleButton;

    public GameObject ForRussiaNode;
    public DlgButton LoginRussiaButton;

    public GameObject afterSDKLoginNode;

    private UILabel mVersionText;
    private UILabel mNoticeText;

    public GameObject ForJapanNode;
    public DlgButton JapanChangeAccountBtn;

    public int CurServerIndex;

    //to avoid cost repeatedly alloc.
    private UECounter sdkInitCounter = new UECounter();
    /// <summary>
    /// Tick pauses this counter right after it fires, so it triggers one automatic SDK Login call
    /// and no more unless something resumes it.
    /// </summary>
    private UECounter sdkLoginCounter = new UECounter();
    private UECounter stopCheckingOverTimeCounter = new UECounter();

    private const int stopCheckingOverTimePeriod = 3 * 60 * 1000;
    private bool isStopLoginChecking = false;

    public override void OnInit()
    {
        base.OnInit();

        // The asset is requested only when the prefab has no texture assigned. OnClose clears it
        // again.
        if (null != _loginLogo && null == _loginLogo.mainTexture)
        {
            UEGlobal.GetUIAsset(LOGIN_TEXTURE_PATH, OnTextureLoaded);
        }

        // These two buttons are used without a null check, so the prefab must assign them or init
        // throws.
        _loginButton.SetOnClickCallback(OnLoginButtonClick);
        _chooseSeverButton.SetOnClickCallback(OnChooseSeverButtonClick);

        if (null != _registerButton)
        {
            _registerButton.SetOnClickCallback(OnRegisterButtonClick);
        }

        if (null != LoginGuestButton)
        {
            LoginGuestButton.SetOnClickCallback(onLineGuestButttonClick);
        }

        if (null != LoginLineButton)
        {
            LoginLineButton.SetOnClickCallback(onLineButttonClick);
        }

        if (null != LoginGoogleButton)
        {
            LoginGoogleButton.SetOnClickCallback(onGoogleButttonClick);
        }

        // Unity's bool conversion on a UnityEngine.Object is false both for null and for a
        // destroyed object.
        if (LoginRussiaButton)
        {
            LoginRussiaButton.SetOnClickCallback(OnRussiaLoginClick);
        }

        InitVersionLabelAndNoticeLabel();

        // This dereferences _account and _password without checks, so both inputs are required as
        // well.
        LoadUserMsgFromLocal();

        // The periods are in milliseconds, matching Tick, which feeds the counters deltaTime *
        // 1000. Init is retried every 3000 ms and login every 1000 ms.
        sdkInitCounter.period = 3000;
        sdkInitCounter.Reset(false);

        sdkLoginCounter.period = 1000;
        sdkLoginCounter.Reset(false);

        if (null != ForSouthEastNode)
        {
            ForSouthEastNode.SetActive(false);
        }

        if (null != ForRussiaNode)
        {
            ForRussiaNode.SetActive(false);
        }

        if (null != afterSDKLoginNode)
        {
            afterSDKLoginNode.SetActive(false);
        }

        // The Southeast login node is visible at open only when SDK init has finished and this is
        // the LINE first login. Otherwise it stays hidden from the SetActive(false) above.
        bool bForSouthEastNodeActive = SDKMan.GetInstance().isSDKInitOver && SDKMan.GetInstance().isLineFirstLogin;

        if (null != ForSouthEastNode)
        {
            ForSouthEastNode.SetActive(bForSouthEastNodeActive);
        }

        BelraVex.UELogMan.LogMsg("Southeast DlgLoginInit - SDKInitOver: " + SDKMan.GetInstance().isSDKInitOver.ToString() + ", IsLINEFirstLogin: " + SDKMan.GetInstance().isLineFirstLogin.ToString() + ", IsLoginSuccess: " + SDKMan.GetInstance().isLoginSuccess.ToString(), BelraVex.LoggerFile.LF_DEFAULT);

        // The guest button is hidden here whatever the SDK state.
        if (null != LoginGuestButton)
        {
            LoginGuestButton.gameObject.SetActive(false);
        }

        isStopLoginChecking = false;

        if(ForJapanNode != null)
        {
            ForJapanNode.SetActive(false);
        }
    }

    public void SetUserNamePwd(string username, string password)
    {
        if (_account != null)
        {
            _account.value = username;
        }

        if (_password != null)
        {
            _password.value = password;
        }
    }

    public override void OnShow()
    {
        base.OnShow();

        SetLocalVersionAndLoginNotice();
    }

    public override void OnClose()
    {
        base.OnClose();

        if (null != _loginLogo)
        {
            // The texture reference is cleared before the asset is released, so the widget holds
            // nothing that has been freed.
            _loginLogo.mainTexture = null;
            UEUITools.ReleaseAsset(LOGIN_TEXTURE_PATH, OnTextureLoaded);
        }
    }

    public void ShowAfterLoginNode(bool show)
    {
        if (afterSDKLoginNode != null)
        {
            afterSDKLoginNode.SetActive(show);
        }
    }

    private void OnTextureLoaded(string str, object obj)
    {
        // A failed load gives null and leaves the logo as it was. A non-Texture object becomes
        // null through the as cast.
        if (obj == null)
        {
            return;
        }

        if (null != _loginLogo)
        {
            _loginLogo.mainTexture = obj as Texture;
        }
    }

    public void SetServerInfo()
    {
        UEServerMan servMan = UEGlobal.GetServerListMan();

        UEServerInfo server = servMan.GetSelectServer();

        if (server == null)
        {
            // _curServer is not null-checked. With no selected server the label is blanked.
            _curServer.text = string.Empty;
            return;
        }

        _curServer.text = server.ServerName;
    }

    public void OnLoginButtonClick()
    {
        UEServerMan am = UEGlobal.GetServerListMan();
        if (am == null)
            return;

        // Login does nothing until a server has been selected, either restored from the saved
        // record or picked in DlgServerSelect.
        if (am.SelectInfo == null)
            return;

        UEGame game = UEGlobal.GetGame();
        if (game != null)
        {
            game.OnlineType = UEGame.ONLINE_TYPE.NORMAL_LOCAL;
            BelraVex.UELogMan.LogMsg("OnLoginButtonClick,set OnlineType=" + game.OnlineType + " time=" + game.GetServGMTTime(), BelraVex.LoggerFile.LF_DEFAULT);
        }

        if (UEGlobal.IsUseChannelSDK())
        {
            //Line Channel
            BelraVex.UELogMan.LogError("Click Button, SDK inited:" + SDKMan.GetInstance().isSDKInitOver.ToString(), BelraVex.LoggerFile.LF_DEFAULT);

            // If the SDK is not ready, the click only starts init and returns. The player must
            // click again once isSDKInitOver is true.
            if (!SDKMan.GetInstance().isSDKInitOver)
            {
                SDKMan.GetInstance().InitSDK();
                return;
            }

            //日本Line下载，用户点击登录
            if (UEDistrictConf.IsJapanBreakPoint() && UEGlobal.IsUseChannelSDK())
            {
                if (SDKMan.GetInstance().isNeedToReportDownLoadConfirm)
                {
                    BelraVex.UELogMan.LogError("Report DownLoad Confirm Event When Click Login!", BelraVex.LoggerFile.LF_DEFAULT);
                    SDKMan.GetInstance().isNeedToReportDownLoadConfirm = false;
                    UEJapanUtil.ReportDownLoadConfirm();
                }
                if (SDKMan.GetInstance().isNeedToReportDownLoadFinish)
                {
                    BelraVex.UELogMan.LogError("Report DownLoad Finsh Event When Click Login!", BelraVex.LoggerFile.LF_DEFAULT);
                    SDKMan.GetInstance().isNeedToReportDownLoadFinish = false;
                    UEJapanUtil.ReportDownLoadFinish();
                }
            }

            BelraVex.UELogMan.LogError("Click Button, SDK loginsucceed:" + SDKMan.GetInstance().isLoginSuccess.ToString(), BelraVex.LoggerFile.LF_DEFAULT);
            // Without a finished SDK login there are two paths. If this is not a self-SDK login,
            // the SDK's own Login is started and the click ends there. Otherwise the typed
            // credentials are validated, stored in the session and passed to Login.
            if (!SDKMan.GetInstance().IsLoginSucced())
            {
                if (!UEGlobal.IsSelfSDKLogin())
                {
                    SDKMan.GetInstance().Login();
                    return;
                }

                UESession session = UEGlobal.GetSession();
                if (session == null || _account == null || _password == null)
                    return;

                if (!DlgRegisterAccount.IsValidUserName(_account.value))
                {
                    UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK, UEGlobal.GetString("AU_REG_USERNAME_INVALID"), string.Empty, null, null, null, null);
                    return;
                }

                if (!DlgRegisterAccount.IsValidPassword(_password.value))
                {
                    UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK, UEGlobal.GetString("AU_REG_PASSWORD_INVALID"), string.Empty, null, null, null, null);
                    return;
                }

                session.AccountName = _account.value;
                session.Password = _password.value;

                SDKMan.GetInstance().Login();

                // Execution goes on to open the game session only if isLoginSuccess is already
                // true when Login returns. If not, the player has to click again.
                if (!SDKMan.GetInstance().isLoginSuccess)
                {
                    return;
                }
            }
        }
        else
        {
            // eso登录流程
            UESession session = UEGlobal.GetSession();

            if (session == null || _account == null || _password == null)
                return;

            // This path checks only for empty fields, not the DlgRegisterAccount name and password
            // rules used on the self-SDK path.
            if (string.IsNullOrEmpty(_account.value) || string.IsNullOrEmpty(_password.value))
            {
                UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK, UEGlobal.GetString("USER_PASSWORD_EMPTY"), string.Empty, null, null, null, null);
                return;
            }

            session.AccountName = _account.value;
            session.Password = _password.value;
        }

        if (UEDistrictConf.IsJapanBreakPoint())
        {
            UEJapanUtil.ReportStartServer();           
        }

        // The account name and server choice are saved before the session opens, so they persist
        // even if the login that follows fails.
        SaveUserMsgToLocal();

        // Open gamesession.
        UEMainFrame.Get().Game.GameSession.Open();

        // Begin login
        UELogin.Get().StartLoginWait();
    }

    public void OnRegisterButtonClick()
    {
        UEGlobal.GetUIMan().OpenDialog<DlgRegisterAccount>(false);
    }

    public void onLineGuestButttonClick()
    {
        SDKMan.GetInstance().SouthEastLogin(SOUTHEAST_LOGIN_TYPE.GUEST);
    }

    public void onLineButttonClick()
    {
        SDKMan.GetInstance().SouthEastLogin(SOUTHEAST_LOGIN_TYPE.LINE);
    }

    public void onGoogleButttonClick()
    {
        SDKMan.GetInstance().SouthEastLogin(SOUTHEAST_LOGIN_TYPE.GOOGLEPLAY);
    }

    private void OnRussiaLoginClick()
    {
        // The Russia button acts only after both SDK init and SDK login have succeeded. Any
        // earlier click is logged and ignored.
        if (!SDKMan.GetInstance().isSDKInitOver)
        {
            BelraVex.UELogMan.LogError("OnRussiaLoginClick: isSDKInitOver: " + SDKMan.GetInstance().isSDKInitOver, BelraVex.LoggerFile.LF_DEFAULT);
            return;
        }

        if (!SDKMan.GetInstance().isLoginSuccess)
        {
            BelraVex.UELogMan.LogError("OnRussiaLoginClick: : isLoginSuccess: false", BelraVex.LoggerFile.LF_DEFAULT);
            return;
        }

        SDKMan.GetInstance().ManagedAuthorize();
    }

    private void OnJapanChangeAccountClick()
    {
        
    }
    
    private void StopLoginChecking()
    {
        
    }
    
    public void StartLoginChecking()
    {
        
    }

    public void OnChooseSeverButtonClick()
    {
        UEServerMan servMan = UEGlobal.GetServerListMan();

        if (servMan != null)
        {
            // A server list download is started before the select dialog opens. If the manager is
            // missing, the dialog still opens.
            servMan.StartDownLoadServerLst();
        }

        DlgServerSelect dlg = UEGlobal.GetUIMan().OpenDialog<DlgServerSelect>(false);
        if (null == dlg)
            return;

        dlg.Show();
        dlg.SetInfo();

        if (_mainLogin != null)
        {
            // The main login container is hidden while server selection is showing.
            _mainLogin.Hide();
        }
    }

    private void SaveUserMsgToLocal()
    {
        // Only the account name is written to PlayerPrefs. The password key is deleted, so no
        // password is kept between runs by this path.
        PlayerPrefs.SetString("userName", _account.value);
        PlayerPrefs.DeleteKey("password");

        UEServerMan servMan = UEGlobal.GetServerListMan();

        if(servMan != null)
        {
            servMan.SaveServerSelectRecord();
        }
    }

    private void LoadUserMsgFromLocal()
    {
        // PlayerPrefs.GetString returns an empty string for a missing key. Because
        // SaveUserMsgToLocal deletes "password", the password field normally comes back empty.
        _account.value = PlayerPrefs.GetString("userName");
        _password.value = PlayerPrefs.GetString("password");
        bool bHasSelectTime = true;
        UEServerMan servMan = UEGlobal.GetServerListMan();
        if (servMan == null)
            return; 

        if (bHasSelectTime)
        {
            // load
            if (!servMan.LoadServerSelectRecord())
            {
                OnChooseSeverButtonClick();
            }
            else
            {
                SetServerInfo();
            }
        }
        else
        {
            servMan.NeedOpenDlgServer = true;
        }
    }

    public void EnableLoginOp(bool enable)
    {
        if (ForPCNode != null)
        {
            // The PC node is shown only when the dialog is enabled and either a channel SDK is in
            // use or a self-SDK login over UDP is supported. Even then, the register button
            // appears only with a channel SDK.
            bool enableForPCNode = UEGlobal.IsUseChannelSDK() || (
                UEGlobal.IsSelfSDKLogin() && UEGlobal.UseUDP() && UDPMan.Get().SupportUDPLogin);
            if (enable && enableForPCNode)
            {
                ForPCNode.SetActive(true);
                if(_registerButton != null)
                    _registerButton.Show(UEGlobal.IsUseChannelSDK());
            }
            else
            {
                ForPCNode.SetActive(false);
                if(_registerButton != null)
                    _registerButton.Show(false);
            }
        }

        if (ForNormalNode != null)
        {
            ForNormalNode.SetActive(enable);
        }

        //SDK登录状态
        if (SDKMan.GetInstance().isLoginSuccess)
        {
            if (_registerButton != null)
                _registerButton.Show(false);
            if (ForPCNode != null)
                ForPCNode.SetActive(false);
        }
       
        if (enable)
        {
            // Tween group 1 is reset when enabled and played when disabled.
            UEUITools.ResetTween(this, 1);
        }
        else
        {
            UEUITools.PlayTween(this, 1);
        }
    }

    protected override void Tick()
    {
        base.Tick();

        // Without a channel SDK there is nothing to poll, so the post-login node is simply kept
        // visible every frame.
        if (!UEGlobal.IsUseChannelSDK())
        {
            if (afterSDKLoginNode != null)
            {
                afterSDKLoginNode.SetActive(true);
            }
            return;
        }
        else
        {
            //发起登录请求
            if (SDKMan.GetInstance().isSDKInitOver && UEGlobal.IsSelfSDKLogin() == false && !SDKMan.GetInstance().isLoginSuccess)
            {
                //LINE first login need reset ForSoutEastNode
                if (SDKMan.GetInstance().isLineFirstLogin && !ForSouthEastNode.activeInHierarchy)
                {
                    // ForSouthEastNode is used here without a null check, unlike in OnInit.
                    ForSouthEastNode.SetActive(true);
                }

                // Frame time is turned into whole milliseconds. For example, 0.0167 s at 60 fps
                // becomes 16, because the uint cast drops the fraction.
                if (sdkLoginCounter.IncCounter((uint)(UnityEngine.Time.deltaTime * 1000)))
                {
                    BelraVex.UELogMan.LogMsg("Southeast DlgLoginTick TrigLogin - SDKInitOver: " + SDKMan.GetInstance().isSDKInitOver.ToString() + ", IsLoginSuccess: " + SDKMan.GetInstance().isLoginSuccess.ToString(), BelraVex.LoggerFile.LF_DEFAULT);

                    BelraVex.UELogMan.LogMsg("SetLineSDKInitAndLogin: SDKMan.GetInstance().Login()!", BelraVex.LoggerFile.LF_DEFAULT);

                    SDKMan.GetInstance().Login();

                    sdkLoginCounter.Reset(false);
                    // The counter is reset and then paused, so this branch stops issuing Login
                    // calls each period.
                    sdkLoginCounter.pause = true;
                }
            }

            //尝试SDK初始化
            if (!SDKMan.GetInstance().isSDKInitOver)
            {
                // While init is not finished, InitSDK is called again each time the 3000 ms
                // counter fires.
                if (sdkInitCounter.IncCounter((uint)(UnityEngine.Time.deltaTime * 1000)))
                {
                    BelraVex.UELogMan.LogMsg("Southeast DlgLoginTick TrigInit - SDKInitOver: " + SDKMan.GetInstance().isSDKInitOver.ToString() + ", IsLoginSuccess: " + SDKMan.GetInstance().isLoginSuccess.ToString(), BelraVex.LoggerFile.LF_DEFAULT);
                    
                    SDKMan.GetInstance().InitSDK();
                    sdkInitCounter.Reset(false);
                }
            }

            //SDK登录状态
            if (SDKMan.GetInstance().isLoginSuccess)
            {
                if (ForSouthEastNode != null)
                {
                    // Once the SDK login succeeds, the Southeast login choices are hidden.
                    ForSouthEastNode.SetActive(false);
                }          
            }

            //SDK已登录成功
            if (SDKMan.GetInstance().isSDKInitOver && SDKMan.GetInstance().isLoginSuccess)
            {
                UEServerMan am = UEGlobal.GetServerListMan();

                // After SDK login, the server selection that was deferred by NeedOpenDlgServer
                // runs once. The flag is cleared below so the dialog does not reopen on every
                // later frame.
                if (am != null && am.NeedOpenDlgServer)
                {
                    if (!am.LoadServerSelectRecord())
                    {
                        OnChooseSeverButtonClick();
                    }
                    else
                    {
                        SetServerInfo();
                    }

                    am.NeedOpenDlgServer = false;
                }

                // Checking activeInHierarchy first avoids calling SetActive on every frame.
                if (afterSDKLoginNode != null && !afterSDKLoginNode.activeInHierarchy)
                {
                    BelraVex.UELogMan.LogMsg("SetLineSDKInitAndLogin: begin show server! " + SDKMan.GetInstance().isLoginSuccess, BelraVex.LoggerFile.LF_DEFAULT);
                    afterSDKLoginNode.SetActive(true);
                }
            }
            else
            {
                // Before SDK login completes, the district config decides whether the post-login
                // node, and the login controls under it, are visible.
                if (UEDistrictConf.CanShowLoginButton())
                {
                    if (afterSDKLoginNode != null && !afterSDKLoginNode.activeInHierarchy)
                    {
                        afterSDKLoginNode.SetActive(true);
                    }
                }
                else
                {
                    if (afterSDKLoginNode != null && afterSDKLoginNode.activeInHierarchy)
                    {
                        afterSDKLoginNode.SetActive(false);
                    }
                }
            }
        }  
    }

    public void SetLocalVersionAndLoginNotice()
    {
        // The version and notice come from the login notice manager. Without one, both labels are
        // cleared.
        UELoginNoticeMan man = UELogin.Get().LoginNoticeMan;
        if (man != null)
        {
            SetVersionInfo(man.CanShowLocalVersion, man.GetVersionFromLocal(false));
            SetLoginNoticeInfo(man.NoticeContent);
        }
        else
        {
            SetVersionInfo(false, string.Empty);
            SetLoginNoticeInfo(string.Empty);
        }
    }

    private void SetVersionInfo(bool bshow, string text)
    {
        if (null == mVersionText)
        {
            return;
        }

        // When bshow is false, the label is blanked instead of showing the supplied text.
        if (bshow)
        {
            mVersionText.text = text;
        }
        else
        {
            mVersionText.text = string.Empty;
        }
    }

    public void SetLoginNoticeInfo(string content)
    {
        // If the label was not found in InitVersionLabelAndNoticeLabel, the content is dropped.
        if (null == mNoticeText)
        {
            return;
        }

        mNoticeText.text = content;
    }

    private void InitVersionLabelAndNoticeLabel()
    {
        // Without _mainLogin both labels stay null, and the version and notice setters then do
        // nothing.
        if (null == _mainLogin)
        {
            return;
        }

        // The notice label is searched only under the main login container, while the version
        // label is searched under the whole dialog.
        mNoticeText = UEMonoTools.GetComponentInChildrenByName<UILabel>(_mainLogin.gameObject, "NoticeTxt", true);
        mVersionText = UEMonoTools.GetComponentInChildrenByName<UILabel>(this.gameObject, "LocalVer", true);
    }
}
