/*
 * Shows a red point when the red packet manager reports an unreceived red packet, and false when
 * that manager is absent. The buttons come from the chat input dialog held inside the normal chat
 * dialog, so both the unified button and the red packet button are added only when both dialogs
 * exist.
 */
using UnityEngine;

//================================
// 功能类：红包
//
// UI上所在的位置：聊天界面发送按钮右上角
//
// 条件：红包气泡列表中是否还有剩余红包可领取（还有红包可领取）
//
//==================
// UERedPointRedPacket
//==================
public class UERedPointRedPacket : UERedPointBase {

    public UERedPointRedPacket() {
        
    }

    public override bool CanShow() {
        UERedPacketMan man = UEGlobal.GetRedPacketMan();
        if (man == null) {
            return false;
        }

        return man.HasUnReceivedRedPacket();
    }

    protected override void SetRedPointBtns() {
        DlgChatNormal normalChat = UEGlobal.GetUIMan().GetDialog<DlgChatNormal>();
        if (normalChat != null) {
            DlgChatInput chatInput = normalChat.GetDialog<DlgChatInput>();
            if (chatInput != null) {
                AddBtn(chatInput.UnifiedBtn);
                AddBtn(chatInput.RedPacketBtn);
            }
        }
    }
}
