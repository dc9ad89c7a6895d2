/*
 * Shows a red point when the host mount reports any mount with an empty equipment slot across all
 * display types. The buttons are the main screen button, the main menu minion button and cell 1 of
 * the minion dialog's tab grid, the same cell the mount upgrade point uses.
 */
using UnityEngine;

//
// UERedPointMountEquip
//
// 功能类：坐骑装备
//
// UI上所在的位置：主界面随从按钮和随从面板中坐骑按钮上
//
// 条件：有可装备的装备
//
//
//================================
// UERedPointMountEquip
//================================
public class UERedPointMountEquip : UERedPointBase {

    public UERedPointMountEquip() {
        
    }

    /// <summary>
    /// A missing host mount yields false.
    /// </summary>
    public override bool CanShow() {
        UEHostMount host = UEGlobal.GetHostMount();
        return host != null && host.isAnyMountHaveEmptySlot(MountDisPlayType.All);
    }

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
        if (dlgMinionn != null ) {
            AddBtn(dlgMinionn._gridViewTab.GetCell(1));
        }
    }
}
