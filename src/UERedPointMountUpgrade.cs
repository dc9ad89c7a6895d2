/*
 * Shows a red point when the host user's mount can upgrade any mount template in the mount data
 * list. Which buttons carry it depends on the player's level compared with a client config limit.
 */
using System.Collections.Generic;
using UnityEngine;

//
// UERedPointMountUpgrade
//
// 功能类：坐骑升级/进阶
//
// UI上所在的位置：坐骑强化界面
//
// 条件：有可升级的坐骑
//
//
//================================
// UERedPointMountUpgrade
//================================
public class UERedPointMountUpgrade : UERedPointBase {

    public UERedPointMountUpgrade() {
        
    }

    public override bool CanShow() {
        // Both the host player and the host user are needed. The limit check and the scan run only
        // inside this branch, so without either one the result is false.
        if (UEGlobal.GetHostPlayer() != null && UEGlobal.GetHostUser() != null) {
            List<UIDataRedPointLevel> uiDataList = UIDataUtil.GetLstRedPointLevel();
            if ((uiDataList != null) && (uiDataList.Count > 0)) {
                if (UEGlobal.IsLimited(uiDataList[0].mount_limit)) {
                    return false;
                }
            }
            UEHostMount host = UEGlobal.GetHostUser().HostMount;
            List<UIDataMount> lstMountData = UIDataUtil.GetLstMount();
            // Scans every entry, converting tid to int, and returns true at the first template id
            // that can be upgraded.
            for (int i = 0; i < lstMountData.Count; ++i) {
                int tplId = (int)lstMountData[i].tid;
                if (host.CanMountBeUpgraded(tplId)) {
                    return true;
                }
            }
        }

        return false;
    }

    //
    //================================
    // SetRedPointBtns
    //================================
    //
    protected override void SetRedPointBtns() {
        UEClientSpecialConf specialConf = UEGlobal.GetClientSpecialConf();
        if (specialConf == null) {
            return;
        }
        int level = UEGlobal.GetHostPlayerLevel();
        // Below MountRedPointLvLimit the main menu minion button also gets the point; at or above
        // it only the minion dialog tab does. With a limit of 30, level 29 adds both and level 30
        // adds only the tab.
        if (level < specialConf.MountRedPointLvLimit) {
            DlgMainMenu dlgMainMenu = UEGlobal.GetUIMan().GetDialog<DlgMainMenu>();
            if (dlgMainMenu != null) {
                AddBtn(dlgMainMenu._minionButton);
            }
            DlgMinionMain dlgMinionn = UEGlobal.GetUIMan().GetDialog<DlgMinionMain>();
            if (dlgMinionn != null) {
                AddBtn(dlgMinionn._gridViewTab.GetCell(1));
            }
        } else {
            DlgMinionMain dlgMinionn = UEGlobal.GetUIMan().GetDialog<DlgMinionMain>();
            if (dlgMinionn != null) {
                AddBtn(dlgMinionn._gridViewTab.GetCell(1));
            }
        }
    }
}
