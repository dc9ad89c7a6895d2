//================================
// 功能类：免费抽奖
//
// 条件：金币或元宝抽奖有免费次数；标记的按钮这里的代码没有说，所以不标记按钮
//
//================================
// UERedPointFreeLottery
//================================
public class UERedPointFreeLottery : UERedPointBase {

    public UERedPointFreeLottery() {

    }

    public override bool CanShow() {
        UELottery lottery = UEGlobal.GetLottery();
        // No lottery object means no free draw. CanFreeLottery is called here without a fund type,
        // unlike the mount point, which passes MOUNT.
        return lottery != null && lottery.CanFreeLottery();
    }

    protected override void SetRedPointBtns() {
    }
}
