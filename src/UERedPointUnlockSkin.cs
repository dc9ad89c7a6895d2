//================================
// 功能类：解锁皮肤
//
// UI上所在的位置：主界面菜单按钮，皮肤界面皮肤页签
//
// 条件：有可解锁的皮肤
//
//================================
// UERedPointUnlockSkin
//================================
public class UERedPointUnlockSkin : UERedPointBase {

    public UERedPointUnlockSkin() {

    }

    /// <summary>
    /// A subclass overrides this to reuse the same check for another kind of skin, as
    /// UERedPointUnlockFashion does with FASHION.
    /// </summary>
    protected virtual UEHostUserSkin.SKINTYPE SkinType {
        get { return UEHostUserSkin.SKINTYPE.SKIN; }
    }

    public override bool CanShow() {
        UEHostUserSkin userSkin = UEGlobal.GetUserSkin();
        // This returns false while the user skin data is absent, so the point stays hidden until
        // that data exists.
        return userSkin != null && userSkin.CanUnlockSkin(SkinType);
    }

    protected override void SetRedPointBtns() {
        DlgMain dlgMain = UEGlobal.GetUIMan().GetDialog<DlgMain>();
        if (dlgMain != null) {
            AddBtn(dlgMain._openMainButtons);
        }

        DlgSkinMain dlgSkin = UEGlobal.GetUIMan().GetDialog<DlgSkinMain>();
        // A null tab grid skips only the tab; the main menu button above is still marked. SKIN_TAB
        // is fixed here, so subclasses mark this same tab.
        if (dlgSkin != null && dlgSkin._gridViewTab != null) {
            AddBtn(dlgSkin._gridViewTab.GetCell(DlgSkinMain.SKIN_TAB));
        }
    }
}
