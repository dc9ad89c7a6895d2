//================================
// 功能类：解锁时装
//
// 条件：有可解锁的时装；标记的按钮这里的代码没有说，所以不标记按钮
//
//================================
// UERedPointUnlockFashion
//================================
public class UERedPointUnlockFashion : UERedPointBase {

    public UERedPointUnlockFashion() {

    }

    public override bool CanShow() {
        UEHostUserSkin userSkin = UEGlobal.GetUserSkin();
        return userSkin != null && userSkin.CanUnlockSkin(UEHostUserSkin.SKINTYPE.FASHION);
    }

    protected override void SetRedPointBtns() {
    }
}
