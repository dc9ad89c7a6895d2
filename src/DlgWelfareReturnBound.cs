using System.Collections.Generic;

/// <summary>
/// The roles that bound the host for the return welfare: one cell each with the role's name.
/// </summary>
public class DlgWelfareReturnBound : DlgPanel
{
    public DlgScrollView _roleView;

    private List<LANRAREL.Rpcdata.RoleBindDetail> mRoles;

    public override void OnShow()
    {
        base.OnShow();
        RefreshBoundInfo();
    }

    public void RefreshBoundInfo()
    {
        UEWelfareMan welfareMan = UEGlobal.GetWelfareMan();
        mRoles = welfareMan != null ? welfareMan.RoleBoundInfo : null;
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
