using UnityEngine;

//
// UERedPointMountEquipUpgrade
//
// 功能类：坐骑装备升级/进阶
//
// UI上所在的位置：主界面随从按钮和随从面板中坐骑按钮上
//
// 条件：有可升级的装备
//
//
//================================
// UERedPointMountEquipUpgrade
//================================
public class UERedPointMountEquipUpgrade : UERedPointBase {

    public UERedPointMountEquipUpgrade() {
        
    }

    /// <summary>
    /// Same shape as UERedPointMountEquip but tests upgradable equipment, and returns false
    /// when the host mount is null.
    /// </summary>
    public override bool CanShow() {
        UEHostMount host = UEGlobal.GetHostMount();
        return host != null && host.isAnyMountEquipCanUpgrade(MountDisPlayType.All);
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
        if (dlgMinionn != null) {
            AddBtn(dlgMinionn._gridViewTab.GetCell(1));
        }
    }
}
