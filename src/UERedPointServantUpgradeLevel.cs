/*
 * Shows a red point when any currently summoned servant reports that it can be upgraded. The loop
 * reads servants 0 to GetCurSummonNum() minus one and skips null entries, so with no summons the
 * result is false.
 */
using UnityEngine;
//================================
// 功能点：随从升级红点
//
// 是否显示：
//      随从有技能且存在可消耗的物品
//
// 显示位置：
//      1、主界面随从按钮
//      2、英雄界面下的技能技能升级按钮
//================================
public class UERedPointServantUpgradeLevel : UERedPointBase
{
    public UERedPointServantUpgradeLevel()
    {

    }

    public override bool CanShow()
    {
        if (UEGlobal.GetHostServant() == null)
        {
            return false;
        }
        for (int i = 0; i < UEGlobal.GetHostServant().GetCurSummonNum(); i++)
        {
            UEHostServant.ServantItem uIServant = UEGlobal.GetHostServant().GetSummonServant(i);
            if (uIServant != null && uIServant.CanShowUpgradeRedPoint())
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Only the first tab of the servant property dialog is added; the main screen and menu buttons
    /// are not.
    /// </summary>
    protected override void SetRedPointBtns()
    {

        DlgServantPropertyMain dlgSerDetail = UEGlobal.GetUIMan().GetDialog<DlgServantPropertyMain>();
        if (dlgSerDetail != null)
        {
            AddBtn(dlgSerDetail.GetFirstTab());
        }
    }
}
