//================================
// 功能类：解锁时装
//
// UI上所在的位置：主界面菜单按钮，皮肤界面皮肤页签
//
// 条件：有可解锁的时装
//
//================================
// UERedPointUnlockFashion
//================================
public class UERedPointUnlockFashion : UERedPointUnlockSkin {

    /// <summary>
    /// Overriding SkinType is the only change here. The inherited CanShow then asks CanUnlockSkin
    /// about fashions, while the marked buttons, skin tab included, stay the parent's.
    /// </summary>
    protected override UEHostUserSkin.SKINTYPE SkinType {
        get { return UEHostUserSkin.SKINTYPE.FASHION; }
    }
}
