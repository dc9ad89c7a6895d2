/*
 * Shows a red point when the military title manager reports a medal that can be upgraded, and
 * gives false when that manager is absent. SetRedPointBtns adds the main screen button, the main
 * menu title button, the military title tab of the title dialog and the medal upgrade tab of its
 * second page. Each is added only when its dialog exists.
 */
using UnityEngine;

//
// UERedPointMedalUpgrade
//
// 功能类：勋章进阶模块
//
// UI上所在的位置：称号界面内红点指示
//
//
//
//================================
// UERedPointMedalUpgrade
//================================
public class UERedPointMedalUpgrade : UERedPointBase {

    public UERedPointMedalUpgrade() {
        
    }

    public override bool CanShow() {
        UEMilitaryTitleMan man = UEGlobal.GetMilitaryTitleMan();
        if (man == null) {
            return false;
        }

        if (man.HaveCanUpgradeMedal()) {
            return true;
        }

        return false;
    }

    protected override void SetRedPointBtns() {
        DlgMain dlgMain = UEGlobal.GetUIMan().GetDialog<DlgMain>();
        if (dlgMain != null) {
            AddBtn(dlgMain._openMainButtons);
        }

        DlgMainMenu dlgMainMenu = UEGlobal.GetUIMan().GetDialog<DlgMainMenu>();
        if (dlgMainMenu != null) {
            AddBtn(dlgMainMenu.ButtonTitle);
        }

        // GetTabCell may return null, which is checked before the cell is added.
        DlgTitleMain dlgTitleMain = UEGlobal.GetUIMan().GetDialog<DlgTitleMain>();
        if (dlgTitleMain != null) {
            var chidCell = dlgTitleMain.GetTabCell(DlgTitleMain.ChildPanelEnum.MILITARY_TITLE);
            if (chidCell != null) {
                AddBtn(chidCell);
            }
        }

        DlgTitleSecondPage dlgSecondPage = UEGlobal.GetUIMan().GetDialog<DlgTitleSecondPage>();
        if (dlgSecondPage != null) {
            var chidCell1 = dlgSecondPage.GetTabCell(DlgTitleSecondPage.ChildPanelEnum.MEDAL_UPGRADE);
            if (chidCell1 != null) {
                AddBtn(chidCell1);
            }
        }
    }
}
