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
public class UERedPointUnlockFashion : UERedPointBase {

    public UERedPointUnlockFashion() {

    }

    public override bool CanShow() {
        UEHostUserSkin userSkin = UEGlobal.GetUserSkin();
        return userSkin != null && userSkin.CanUnlockSkin(UEHostUserSkin.SKINTYPE.FASHION);
    }

    protected override void SetRedPointBtns() {
        DlgMain dlgMain = UEGlobal.GetUIMan().GetDialog<DlgMain>();
        if (dlgMain != null) {
            AddBtn(dlgMain._openMainButtons);
        }

        DlgSkinMain dlgSkin = UEGlobal.GetUIMan().GetDialog<DlgSkinMain>();
        if (dlgSkin != null && dlgSkin._gridViewTab != null) {
            AddBtn(dlgSkin._gridViewTab.GetCell(DlgSkinMain.SKIN_TAB));
        }
    }
}
