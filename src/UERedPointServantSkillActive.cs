/*
 * Shows a red point when the host servant reports a servant shape that can be unlocked. It uses
 * the same chain of buttons as the other servant points, ending at the shape tab of the servant
 * property dialog.
 */
using UnityEngine;
//
// UERedPointServantSkillActive
//
// 见习随从可激活
//
//==================
// 功能类：见习随从可激活
//
// UI上所在的位置：主界面随从按钮
//
// 条件：存在可激活的随从
//
//================================
// UERedPointServantSkillActive
//================================
public class UERedPointServantSkillActive : UERedPointBase {

    public UERedPointServantSkillActive() {

    }

    /// <summary>
    /// When the host servant is missing, this returns false.
    /// </summary>
    public override bool CanShow() {
        return UEGlobal.GetHostServant() != null && UEGlobal.GetHostServant().CanUnlockServantShape();
    }

    /// <summary>
    /// The main screen button, main menu minion button and minion servant tab are shared with the
    /// servant equip and summon slot points, so any one of these points lights them.
    /// </summary>
    protected override void SetRedPointBtns() {
        DlgMain dlgMain = UEGlobal.GetUIMan().GetDialog<DlgMain>();
        if (dlgMain != null) {
            AddBtn(dlgMain._openMainButtons);
        }

        DlgMainMenu dlgMainMenu = UEGlobal.GetUIMan().GetDialog<DlgMainMenu>();
        if (dlgMainMenu != null) {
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
            AddBtn(dlgSerDetail.GetShapeTab());
        }
    }
}
