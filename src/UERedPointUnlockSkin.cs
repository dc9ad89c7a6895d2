//================================
// 功能类：解锁皮肤
//
// 条件：有可解锁的皮肤；标记的按钮这里的代码没有说，所以不标记按钮
//
//================================
// UERedPointUnlockSkin
//================================
public class UERedPointUnlockSkin : UERedPointBase {

    public UERedPointUnlockSkin() {

    }

    public override bool CanShow() {
        UEHostUserSkin userSkin = UEGlobal.GetUserSkin();
        return userSkin != null && userSkin.CanUnlockSkin(UEHostUserSkin.SKINTYPE.SKIN);
    }

    protected override void SetRedPointBtns() {
    }
}
