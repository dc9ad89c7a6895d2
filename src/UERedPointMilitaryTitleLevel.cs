//
// UERedPointMilitaryTitleLevel
//
// 功能类：军衔等级模块
//
// UI上所在的位置：称号界面内红点指示
//
//
//
//================================
// UERedPointMilitaryTitleLevel
//================================
public class UERedPointMilitaryTitleLevel : UERedPointBase {

    public UERedPointMilitaryTitleLevel() {
        
    }

    /// <summary>
    /// The level gate applies only when the special ID config exists. Below
    /// military_title_open_need_level the point is hidden: with a required level of 40, level 39
    /// gives false and level 40 goes on to the manager checks.
    /// </summary>
    public override bool CanShow() {
        int level = UEGlobal.GetHostPlayerLevel();
        if (UEDataUtil.GetSpecialIDConfig() != null &&
            level < UEDataUtil.GetSpecialIDConfig().military_title_open_need_level) {
            return false;
        }



        var man = UEGlobal.GetMilitaryTitleMan();
        if (man != null) {

            // Any one of the three manager checks is enough. They run in order and stop at the
            // first true, and a missing manager gives false.
            if (man.HaveCanInlaySlot()) {
                return true;
            }

            if (man.CheckCanUpgrade()) {
                return true;
            }

            if (man.HaveCanUnlockSlot()) {

                return true;
            }


        }



        return false;
    }

    protected override void SetRedPointBtns() {
        DlgMain dlgMain = UEGlobal.GetUIMan().GetDialog<DlgMain>();
        if (dlgMain != null) {
            AddBtn(dlgMain._openMainButtons);
        }

        DlgMainMenu dlgMainMenu = UEGlobal.GetUIMan().GetDialog<DlgMainMenu>();
        if (dlgMainMenu != null) {
            AddBtn(dlgMainMenu.ButtonTitle);
        }



        DlgTitleMain dlgTitleMain = UEGlobal.GetUIMan().GetDialog<DlgTitleMain>();
        if (dlgTitleMain != null) {
            var chidCell = dlgTitleMain.GetTabCell(DlgTitleMain.ChildPanelEnum.MILITARY_TITLE);
            if (chidCell != null) {
                AddBtn(chidCell);
            }
        }

        // The second-page tab used here is MILITARY_TITLE_LEVEL. The other buttons match those of
        // the medal upgrade point, so both points feed the same shared buttons.
        DlgTitleSecondPage dlgSecondPage = UEGlobal.GetUIMan().GetDialog<DlgTitleSecondPage>();
        if (dlgSecondPage != null) {
            var chidCell1 = dlgSecondPage.GetTabCell(DlgTitleSecondPage.ChildPanelEnum.MILITARY_TITLE_LEVEL);
            if (chidCell1 != null) {
                AddBtn(chidCell1);
            }
        }
    }
}
