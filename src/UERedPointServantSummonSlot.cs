/*
 * Shows a red point when the host servant reports a summon slot red point, and false when there is
 * no host servant. Buttons follow the servant chain from the main screen down to the collect tab
 * of the servant property dialog, and a dialog that does not exist adds nothing.
 */
using UnityEngine;

//================================
// 功能点：随从召唤场红点
//
// 是否显示：
//      1、英雄是否出阵，英雄召唤场格子是否有栏位未解锁
//      2、英雄是否出阵，英雄召唤场格子是否有栏位可解锁
//
// 显示位置：
//      1、主界面随从按钮
//      2、英雄界面下的英雄召唤场按钮
//================================
public class UERedPointServantSummonSlot : UERedPointBase
{
    public UERedPointServantSummonSlot()
    {

    }

    public override bool CanShow()
    {
        return UEGlobal.GetHostServant() != null
            && UEGlobal.GetHostServant().CanShowSlotRedPoint();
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
            // Only this last button differs from the other servant points: here it is the collect
            // tab.
            AddBtn(dlgSerDetail.GetCollectTab());
        }
    }
}
