//================================
// 功能类：VIP礼包
//
// UI上所在的位置：充值界面VIP页签
//
// 条件：已达到的VIP等级（从1起）有礼包未领取，VipGiftReceived每个VIP等级一位
//
//================================
// UERedPointVipGift
//================================
public class UERedPointVipGift : UERedPointBase {

    public UERedPointVipGift() {

    }

    public override bool CanShow() {
        UEHostVip vip = UEGlobal.GetVipInfo();
        if (vip == null) {
            return false;
        }

        // A missing VIP table counts as zero rows, and then the loop below runs no times.
        int count = UIDataUtil.GetLstVip() == null ? 0 : UIDataUtil.GetLstVip().Count;
        // Level 0 is skipped, and the loop stops at both VipLevel and the table's last index. For
        // example, VipLevel 3 with a 10-row table checks bits 1, 2 and 3. With VipGiftReceived
        // 0b1010, levels 1 and 3 are taken and level 2 shows the point.
        for (int level = 1; level <= vip.VipLevel && level < count; level++) {
            if ((vip.VipGiftReceived & (1 << level)) == 0) {
                return true;
            }
        }

        return false;
    }

    protected override void SetRedPointBtns() {
        DlgChargeMain dlgCharge = UEGlobal.GetUIMan().GetDialog<DlgChargeMain>();
        if (dlgCharge != null) {
            AddBtn(dlgCharge.GetTabCell(DlgChargeMain.ChargeTab.VIP));
        }
    }
}
