/// <summary>
/// The roles that bound the host for the return welfare: one cell each with the role's name.
/// </summary>
public class DlgWelfareReturnBound : DlgWelfareReturnRoles
{
    public override void OnShow()
    {
        base.OnShow();
        RefreshBoundInfo();
    }

    public void RefreshBoundInfo()
    {
        UEWelfareMan welfareMan = UEGlobal.GetWelfareMan();
        ShowRoles(welfareMan != null ? welfareMan.RoleBoundInfo : null);
    }
}
