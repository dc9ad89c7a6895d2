/// <summary>
/// The roles the host bound for the return welfare: one cell each with the role's name.
/// </summary>
public class DlgWelfareReturnBind : DlgWelfareReturnRoles
{
    public override void OnShow()
    {
        base.OnShow();
        RefreshBindInfo();
    }

    public void RefreshBindInfo()
    {
        UEWelfareMan welfareMan = UEGlobal.GetWelfareMan();
        ShowRoles(welfareMan != null ? welfareMan.RoleBindInfo : null);
    }
}
