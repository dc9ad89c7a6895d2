/*
 * Handles account registration. OnShow clears and enables the inputs. The register button checks
 * user name, password, repeated password and email in that order, showing an error notice and
 * stopping at the first failure. When all pass, the data goes to the SDK's self-channel register
 * call. A return of 0 fills the login dialog with the new name and password and closes this
 * dialog; any other code is turned into a message by NotifyLoginError. If the SDK instance is not
 * the SDKSouthEast type, the click does nothing further.
 */
using UnityEngine;

using GameMessageBox = DlgMsgBox;
using System.Text.RegularExpressions;
using PlatformSDK;

public class DlgRegisterAccount : DlgPanel
{
    // 超时
    const uint REGISTER_TIMEOUT_CNT         = 10000;

    // 帐号长度最小 <Min>
    const uint ACCOUNT_LEN_MIN = 6;

    // 帐号长度最大 <Max>
    const uint ACCOUNT_LEN_MAX = 20;

    // 密码长度最小 <Min>
    const uint PWD_LEN_MIN = 6;

    // 密码长度最大 <Max>
    const uint PWD_LEN_MAX = 20;


    // 帐号验证规则
    const string ACCOUNT_REG_EXPRESSION = @"^\w+$";
    // 密码验证规则
    const string PWD_REG_EXPRESSION = @"^\w+$";
    // 邮箱,验证规则
    const string EMAIL_REG_EXPRESSION = @"^([a-zA-Z0-9_-])+@([a-zA-Z0-9_-])+(.[a-zA-Z0-9_-])";

    // 输入框
    public UIInput _iptAccount;
    public UIInput _iptPassword1;
    public UIInput _iptPassword2;
    public UIInput _iptEmailAddr;
    // 注册按钮
	public DlgButton _btnRegister;

    #region 子类继承方法

    public override void OnInit()
    {
        base.OnInit();

        if (_btnRegister != null)
        {
            _btnRegister.SetOnClickCallback(OnRegisterButtonClick);
        }
    }

    public override void OnShow()
    {

        base.OnShow();

        // 清空输入帐号、密码的
        ClearInfo();
        EnableOperate(true);
    }

    public override void OnClose()
    {
        base.OnClose();
    }

    protected override void Tick()
    {
        base.Tick();
    }


    #endregion 子类继承方法
    #region 私有方法

    // 清空输入信息
    private void ClearInfo()
    {
        // Each field is cleared only if it is assigned, so missing inputs are skipped.
        if (_iptAccount != null)
        {
            _iptAccount.value = string.Empty;
        }
        if (_iptPassword1 != null)
        {
            _iptPassword1.value = string.Empty;
        }
        if (_iptPassword2 != null)
        {
            _iptPassword2.value = string.Empty;
        }
        if (_iptEmailAddr != null)
        {
            _iptEmailAddr.value = string.Empty;
        }
    }

    /// <summary>
    /// Turns the inputs and register button on or off together; OnShow always turns them on.
    /// </summary>
    private void EnableOperate(bool enable)
    {
        if (_iptAccount != null)
        {
            _iptAccount.enabled = enable;
        }
        if (_iptPassword1 != null)
        {
            _iptPassword1.enabled = enable;
        }
        if (_iptPassword2 != null)
        {
            _iptPassword2.enabled = enable;
        }
        if (_iptEmailAddr != null)
        {
            _iptEmailAddr.enabled = enable;
        }
        if (_btnRegister != null)
        {
            _btnRegister.enabled = enable;
        }
    }
    // 验证用户名
    public static bool IsValidUserName(string username)
    {
        // Rules: not empty, 6 to 20 characters inclusive, and only word characters. "player_01"
        // passes, "ab-123" fails on the hyphen and "abc" on length.
        if (string.IsNullOrEmpty(username))
        {
            return false;
        }
        if (username.Length < ACCOUNT_LEN_MIN || username.Length > ACCOUNT_LEN_MAX)
        {
            return false;
        }
        return Regex.IsMatch(username, ACCOUNT_REG_EXPRESSION);
    }

    // 验证账号密码是否合法
    public static bool IsValidPassword(string pwd)
    {
        // Same rules as the user name: 6 to 20 word characters.
        if (string.IsNullOrEmpty(pwd))
        {
            return false;
        }
        if (pwd.Length < PWD_LEN_MIN || pwd.Length > PWD_LEN_MAX)
        {
            return false;
        }
        return Regex.IsMatch(pwd, PWD_REG_EXPRESSION);
    }

    /// <summary>
    /// 验证Email是否合法
    /// </summary>
    /// <param name="emailaddr"></param>
    /// <returns></returns>
    private bool IsValidEmailAddr(string emailaddr)
    {
        if (string.IsNullOrEmpty(emailaddr))
        {
            return false;
        }
        return Regex.IsMatch(emailaddr, EMAIL_REG_EXPRESSION);
    }

    #endregion
    #region 事件回调

    public void OnRegisterButtonClick()
    {
        // 验证用户名合法性
        string username = (_iptAccount == null) ? null : _iptAccount.value;
        // A missing input field yields null, which fails validation like an empty value.
        if (!IsValidUserName(username))
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("AU_REG_USERNAME_INVALID"), DlgTipMan.MessageType.ERROR);
            return;
        }

        // 验证密码合法性
        string password = (_iptPassword1 == null) ? null : _iptPassword1.value;
        if (!IsValidPassword(password))
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("AU_REG_PASSWORD_INVALID"), DlgTipMan.MessageType.ERROR);
            return;
        }

        string password2 = (_iptPassword2 == null) ? null : _iptPassword2.value;
        // The repeat must be non-empty and compare equal to the first password.
        if (string.IsNullOrEmpty(password2) || string.Compare(password, password2) != 0)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("AU_REG_PASSWORD_DIFFERENT"), DlgTipMan.MessageType.ERROR);
            return;
        }

        // 验证电子邮箱合法性
        string emailAddr = (_iptEmailAddr == null) ? null : _iptEmailAddr.value;
        if (!IsValidEmailAddr(emailAddr))
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("AU_REG_EMAIL_INVALID"), DlgTipMan.MessageType.ERROR);
            return;
        }

        SDKSouthEast sdkIns = SDKMan.GetInstance() as SDKSouthEast;
        if (sdkIns != null)
        {
            // 0 means success; any other value is passed to NotifyLoginError as an error code.
            uint retcode = sdkIns.SelfChannelRegister(username, password, emailAddr);
            if (retcode == 0)
            {
                // The login dialog is pre-filled so the new account can be used right away.
                DlgLogin loginDlg = UEGlobal.GetUIMan().GetDialog<DlgLogin>();
                if (loginDlg)
                {
                    loginDlg.SetUserNamePwd(username, password);
                }

                Close();
            }
            else
            {
                NotifyLoginError(retcode);
            }
        }
    }
    #endregion

    private void NotifyLoginError(uint retcode)
    {
        // Starts from the generic system error, so any code not listed below shows that message.
        string errreson = UEGlobal.GetString("AU_ERROR_SYSTEM");
        switch (retcode)
        {
            // Each listed code selects the matching registration message key.
            case 1041001:
                errreson = UEGlobal.GetString("AU_REG_USERNAME_CONFLICT");
                break;
            case 1041002:
                errreson = UEGlobal.GetString("AU_REG_USERNAME_INVALID");
                break;
            case 1041003:
                errreson = UEGlobal.GetString("AU_REG_PASSWORD_INVALID");
                break;

            case 1041005:
                errreson = UEGlobal.GetString("AU_REG_EMAIL_INVALID");
                break;
            default:
                break;
        }
        UEGlobal.ShowNotify(errreson, DlgTipMan.MessageType.ERROR);
    }
}
