/// <summary>
/// The sign-in: the days signed in, as the server counts them, and the button that takes today's
/// award while it is due.
/// </summary>
public class DlgWelfareSignIn : DlgPanel
{
    public UILabel _daysLabel;
    public DlgButton _signInButton;

    public override void OnInit()
    {
        base.OnInit();
        _signInButton.SetOnClickCallback(delegate () { UEC2SCmd.GetActivityAward(UEWelfareMan.ACC_SIGN_IN_ID); });
    }

    protected override void Tick()
    {
        base.Tick();
        UEWelfareMan welfareMan = UEGlobal.GetWelfareMan();
        UEWelfareActivity signIn = welfareMan == null ? null : welfareMan.GetAccSignInActivity();
        _daysLabel.text = string.Format(UEGlobal.GetString("WELFARE_SIGN_IN_DAYS"), signIn == null || signIn.Data == null ? 0 : signIn.Data.award_idx);
        _signInButton.Show(welfareMan != null && welfareMan.CanSignInToday());
    }
}
