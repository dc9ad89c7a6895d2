//================================
// 功能类：聊天皮肤
//
// 条件：有可解锁的聊天皮肤；标记的按钮这里的代码没有说，所以不标记按钮
//
//================================
// UERedPointChatSkin
//================================
public class UERedPointChatSkin : UERedPointBase {

    public UERedPointChatSkin() {

    }

    public override bool CanShow() {
        UEHostUserChatSkin chatSkin = UEGlobal.GetUserChatSkin();
        // A missing chat skin store counts as no unlockable skin. The empty SetRedPointBtns leaves
        // the button list empty, so nothing is marked either way.
        return chatSkin != null && chatSkin.HasAnyUnlockableSkin();
    }

    protected override void SetRedPointBtns() {
    }
}
