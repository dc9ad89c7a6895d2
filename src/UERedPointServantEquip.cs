/*
 * Shows a red point when the host servant reports that servant equipment can be obtained, and
 * false when there is no host servant. The buttons are the main screen button, the main menu
 * minion button, the minion dialog's servant tab and the equip tab of the servant property dialog.
 * Each is added only when its dialog exists.
 */
using UnityEngine;

//================================
// 功能点：随从装备红点
//
// 是否显示：
//      存在可获取的装备碎片且装备未满
//
// 显示位置：
//      1、主界面随从按钮
//      2、英雄界面下的装备按钮
//================================
public class UERedPointServantEquip : UERedPointBase
{
    public UERedPointServantEquip()
    {

    }

    public override bool CanShow()
    {
        return UEGlobal.GetHostServant() != null && 
            UEGlobal.GetHostServant().CanShowServantEquipRedPoint();
    }

    protected override void SetRedPointBtns()
    {
        DlgMain dlgMain = UEGlobal.GetUIMan().GetDialog<DlgMain>();
        if (dlgMain != null)
        {
            AddBtn(dlgMain._openMainButtons);
        }

        DlgMainMenu dlgMainMenu = UEGlobal.GetUIMan().GetDialog<DlgMainMenu>();
        if (dlgMainMenu != null)
        {
            AddBtn(dlgMainMenu._minionButton);
        }

        DlgMinionMain dlgMinionn = UEGlobal.GetUIMan().GetDialog<DlgMinionMain>();
        if (dlgMinionn != null)
        {
            AddBtn(dlgMinionn.GetServantTab());
        }

        DlgServantPropertyMain dlgSerDetail = UEGlobal.GetUIMan().GetDialog<DlgServantPropertyMain>();
        if (dlgSerDetail != null)
        {
            AddBtn(dlgSerDetail.GetEquipTab());
        }
    }
}
