using LANRAREL.Rpcdata;

/// <summary>
/// Creates a role of the account: a profession and a gender among those the login role config
/// opens, then the create button. The server's answer selects the new role and enters the world.
/// </summary>
public class DlgCreateRole : DlgPanel
{
    // By profession id and by gender, in order.
    public DlgButton[] _profButtons;
    public DlgButton[] _genderButtons;
    public DlgButton _createButton;

    private int mProf = 0;
    private int mGender = 0;

    public override void OnInit()
    {
        base.OnInit();

        for (int i = 0; i < _profButtons.Length; i++)
        {
            int prof = i;
            _profButtons[i].SetOnClickCallback(delegate { Choose(prof, mGender); });
        }

        for (int i = 0; i < _genderButtons.Length; i++)
        {
            int gender = i;
            _genderButtons[i].SetOnClickCallback(delegate { Choose(mProf, gender); });
        }

        _createButton.SetOnClickCallback(CreateBtnOnClick);
        Choose(mProf, mGender);
    }

    private static bool IsOpen(int prof, int gender)
    {
        UELoginRoleConf.CreateRoleInfo info = UELogin.Get().LoginConf.GetCreateRoleInfo(prof, gender);
        return info != null && info.open == UELoginRoleConf.ROLE_OPEN.OPEN;
    }

    // A profession or gender button is enabled when the config opens it with the other choice.
    private void Choose(int prof, int gender)
    {
        if (!IsOpen(prof, gender))
        {
            return;
        }

        mProf = prof;
        mGender = gender;
        for (int i = 0; i < _profButtons.Length; i++)
        {
            _profButtons[i].SetEnable(IsOpen(i, mGender));
        }

        for (int i = 0; i < _genderButtons.Length; i++)
        {
            _genderButtons[i].SetEnable(IsOpen(mProf, i));
        }
    }

    private void CreateBtnOnClick()
    {
        CreateRoleInfo info = new CreateRoleInfo();
        info.prof = (byte)mProf;
        info.gender = (byte)mGender;
        UEC2SDlv.CreateRole(info);
    }

    protected override void BackButtonOnClick()
    {
        if (UELogin.Get().GetRoleInfos().Count > 0)
        {
            UELogin.Get().SetLoginState(UELogin.LOGIN_STATE.LS_SELECT);
        }
        else
        {
            SDKMan.GetInstance().Reset();
            UEGlobal.BackToLogin();
        }
    }
}
