/*
 * Handles the two chat-skin replies: the skin list goes into the host's chat-skin store and then
 * refreshes the dialog if it exists, and the use-skin result either reports a network error or
 * marks the chosen skin as selected.
 */
using UnityEngine;
using LANRAREL;


public class UEGSCmdChatSkin 
{
	private const int CMD_CHAT_SKIN_RE = 336;
	private const int CMD_USE_CHAT_SKIN_RE = 340;

	public static int On_GSCmd_ChatSkin_RE(UEGSCmd gsCmd)
	{
		UEGSS2CChatSkin_RE recvCmd = gsCmd as UEGSS2CChatSkin_RE;
		UEHostUserChatSkin hostSkin = UEGlobal.GetUserChatSkin();
		if(recvCmd != null && hostSkin != null)
		{
			hostSkin.SetChatSkinData(recvCmd);
		}

		// The dialog refresh does not depend on whether the data was stored.
		DlgChatSkin dlg = UEGlobal.GetUIMan().GetDialog<DlgChatSkin>();
		if(dlg != null)
		{
			dlg.UpdateView();
		}

		return 0;
	}

	public static int On_GSCmd_UseChatSkin_RE(UEGSCmd gsCmd)
	{
		UEGSS2CUseChatSkin_RE recvCmd = gsCmd as UEGSS2CUseChatSkin_RE;
		if(recvCmd != null)
		{
			// Any non-success code is shown as a network error and the selection is left
			// unchanged.
			NET_ERROR rt = (NET_ERROR)(recvCmd.retcode);
			if(rt != NET_ERROR.ERR_SUCCESS) {
				UEGlobal.NotifyNetError(rt, false);
				return 0;
			}

			DlgChatSkin dlg = UEGlobal.GetUIMan().GetDialog<DlgChatSkin>();
			UEHostUserChatSkin skin = UEGlobal.GetUserChatSkin();
			// The selection changes only when the dialog is showing, and its cell is chosen from
			// the skin id.
			if(dlg != null && skin != null && dlg.IsShow())
			{
				skin.SetCurSelectedSkinID(recvCmd.skin_id);
				dlg.chatSkinView.SelectCell(skin.GetCellIndexBySkinID(recvCmd.skin_id), true);
			}
			return 0;
		}

		return 0;
	}

	/// <summary>
	/// Does nothing when handler is null.
	/// </summary>
	public static void RegisterCmdChatSkin(UEGSCmdHandler handler)
	{
		if (handler == null)
			return;
		
		handler.RegisterCmdHandler(CMD_CHAT_SKIN_RE, On_GSCmd_ChatSkin_RE);
		handler.RegisterCmdHandler(CMD_USE_CHAT_SKIN_RE, On_GSCmd_UseChatSkin_RE);
	}
}
