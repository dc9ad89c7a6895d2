using System.Collections.Generic;

/// <summary>
/// Roles bound for the return welfare: one cell each with the role's name.
/// </summary>
public abstract class DlgWelfareReturnRoles : DlgPanel
{
    public DlgScrollView _roleView;

    private List<LANRAREL.Rpcdata.RoleBindDetail> mRoles;

    protected void ShowRoles(List<LANRAREL.Rpcdata.RoleBindDetail> roles)
    {
        mRoles = roles;
        if (_roleView != null)
        {
            _roleView.Init(mRoles == null ? 0 : mRoles.Count, OnRoleCellCreate);
            _roleView.UpdateView();
        }
    }

    private void OnRoleCellCreate(DlgGridCell cell, int index)
    {
        UILabel name = cell.GetCellComponent<UILabel>(0);
        if (name != null)
        {
            name.text = UEDataUtil.UnmarshalString(mRoles[index].name);
        }
    }
}
