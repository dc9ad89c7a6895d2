/*
 * Shows a red point when a worn item can be reinforced now. The item must be below its maximum
 * reinforce level, the equip pack must hold enough of the required material, and there must be
 * enough money. Worn items come from the host equipment inventory, and the material count comes
 * from the equip pack.
 */
using System.Collections.Generic;
using UnityEngine;
//
// UERedPointReinforce
//
// 装备或随从或坐骑强化
//
//==================
// 功能类：装备或随从或坐骑强化
//
// UI上所在的位置：装备强化界面
//
// 条件：有装备且属性值和被动技能可提升
//
//================================
// UERedPointReinforce
//================================
public class UERedPointReinforce : UERedPointBase {

    public UERedPointReinforce() {

    }

    public override bool CanShow() {
        List<UIDataRedPointLevel> uiDataList = UIDataUtil.GetLstRedPointLevel();
        if ((uiDataList != null) && (uiDataList.Count > 0) && UEGlobal.GetHostPlayer() != null) {
            if (UEGlobal.IsLimited(uiDataList[0].equip_reinforce_limit)) {
                return false;
            }
        }

        UEInventory inventory = UEGlobal.GetHostEquipment();
        UEInventory equipPack = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_EQUIP_PACK);
        
        // A missing equipment inventory gives a size of 0, so the loop is skipped and the result
        // is false.
        int num = inventory == null ? 0 : inventory.GetSize();

        // At most the first 10 slots are checked: with a size of 12, slots 0 to 9 are read.
        for (int i = 0; i < num && i < 10; i++)
        {
            UEIvtrEquip equip = inventory.GetItem(i, false) as UEIvtrEquip;
            if (equip != null && equipPack != null)
            {
                int itemTotalNum = equipPack.GetItemTotalNum(equip.EquipProp.reinforceNeedTid);
                int needNum = (int)equip.EquipProp.reinforceNeedCount;
                bool isCoinEnough = false;
                if (UEGlobal.GetHostTreasure() != null)
                {
                    isCoinEnough = UEGlobal.GetHostTreasure().CheckMoney(equip.EquipProp.reinforceNeedMoney, false);
                }
                // All three conditions must hold for one item, and the first item that meets them
                // ends the scan.
                if (equip.EquipProp.reinforceLv < equip.EquipProp.reinforceMaxLv && needNum <= itemTotalNum)
                {
                    if (isCoinEnough)
                    {
                        return true;
                    }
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
        int playerLvl = UEGlobal.GetHostPlayerLevel();
        UEClientSpecialConf specialConf = UEGlobal.GetClientSpecialConf();
        if (specialConf != null) {
            // The main menu equip button is added only up to EquipRefinceLevel inclusive: with 20,
            // level 20 adds it and level 21 does not. Without the config, no button is added at
            // all.
            if (playerLvl <= specialConf.EquipRefinceLevel) {
                DlgMainMenu dlgMainMenu = UEGlobal.GetUIMan().GetDialog<DlgMainMenu>();
                if (dlgMainMenu != null) {
                    AddBtn(dlgMainMenu._equipButton);
                }
            }

            DlgEquipMain dlgEquip = UEGlobal.GetUIMan().GetDialog<DlgEquipMain>();
            if (dlgEquip != null) {
                AddBtn(dlgEquip.GetTabCell(DlgEquipMain.ChildPanelEnum.reinfore));
            }
        }
    }
}
