//================================
// 功能类：VIP礼包
//
// 条件：已达到的VIP等级（从1起）有礼包未领取，VipGiftReceived每个VIP等级一位；
// 标记的按钮这里的代码没有说，所以不标记按钮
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

        int count = UIDataUtil.GetLstVip() == null ? 0 : UIDataUtil.GetLstVip().Count;
        for (int level = 1; level <= vip.VipLevel && level < count; level++) {
            if ((vip.VipGiftReceived & (1 << level)) == 0) {
                return true;
            }
        }

        return false;
    }

    protected override void SetRedPointBtns() {
    }
}
