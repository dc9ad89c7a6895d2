/*
 * Handles the server's mail replies and announcements. RegisterPrtclMail maps eight protocol types
 * to the static handlers below, all in EXEC_IMM mode. Each handler first requires a session and
 * casts the protocol to its concrete reply type. It then updates the mail manager (UEMailMan),
 * refreshes mail dialogs that are open and shows a tip. A new-mail announcement requests the list
 * again and queues a message-center entry, whose callback opens the mail tab. Handlers return 0
 * once handled, and 1 when there is no session or the retcode is a failure they reject.
 */
using System;
using UnityEngine;

public class UEPrtclMail
{
	#region Protocol
	/// <summary>
	/// Stores the received list in the mail manager without a retcode check. Only then does an open
	/// auction-filter dialog run its mail check, so that check runs after the list has been added.
	/// </summary>
	static int On_Protocol_GetMailList_Re(LANRAREL.Protocol protocol)
	{
		UESession session = UEGlobal.GetSession();
		if (null == session)
		{
			return 1;
		}
		// Hard cast: a protocol of another type throws InvalidCastException. Registration pairs
		// this handler only with GETMAILLIST_RE.
		LANRAREL.GetMailList_Re p = (LANRAREL.GetMailList_Re)protocol;
		UEMailMan man = UEGlobal.GetMailMan();
		if (man != null)
		{
			man.AddMailList(p.mail_list);
		}

		//check for filter auction mail
		DlgAuctionFilter dlgAuctionFilter = UEGlobal.GetUIMan().GetDialog<DlgAuctionFilter>();
		if (dlgAuctionFilter != null)
		{
			dlgAuctionFilter.CheckAuctionMail();
		}
		return 0;
	}

	/// <summary>
	/// Adds one mail's detail to the manager. This reply is not checked for a retcode.
	/// </summary>
	static int On_Protocol_GetMail_Re(LANRAREL.Protocol protocol)
	{
		UESession session = UEGlobal.GetSession();
		if (null == session)
		{
			return 1;
		}
		LANRAREL.GetMail_Re p = (LANRAREL.GetMail_Re)protocol;
		UEMailMan man = UEGlobal.GetMailMan();
		if (man != null)
		{
			man.AddMailDetail(p.mail);
		}
		return 0;
	}

	static int On_Protocol_GetMailAttach_Re(LANRAREL.Protocol protocol)
	{
		UESession session = UEGlobal.GetSession();
		if (null == session)
		{
			return 1;
		}
		LANRAREL.GetMailAttach_Re p = (LANRAREL.GetMailAttach_Re)protocol;
		// Any retcode other than success is shown through NotifyNetError and returns 1 before any
		// dialog is touched.
		LANRAREL.NET_ERROR err = (LANRAREL.NET_ERROR)p.retcode;
		if (err != LANRAREL.NET_ERROR.NET_ERROR_SUCCESS)
		{
			UEGlobal.NotifyNetError(err);
			return 1;
		}

		UEMailMan man = UEGlobal.GetMailMan();
		if (man != null)
		{
			// Uses OpenDialog where the other handlers use GetDialog, then refreshes the mail view
			// and closes the system-mail detail dialog.
			DlgChatMail dlg = UEGlobal.GetUIMan().OpenDialog<DlgChatMail>();
			if (dlg != null)
			{
				dlg.UpdateView();
			}
			DlgSystemMail dlgMailDetail = UEGlobal.GetUIMan().GetDialog<DlgSystemMail>();
			if (dlgMailDetail != null)
			{
				dlgMailDetail.Close();
			}

			UEGlobal.ShowNotify(UEGlobal.GetString("MAIL_GET_ATTACH_SUCCESS"));
			UEGrowthyMan.SendGrowthySocialEvent(GROWTHY_SOCIAL_RSN.RECEIVE_PRESENT, "");
		}
		return 0;
	}

	static int On_Protocol_GetAllMailAttach_Re(LANRAREL.Protocol protocol)
	{
		UESession session = UEGlobal.GetSession();
		if (null == session)
		{
			return 1;
		}
		LANRAREL.GetAllMailAttach_Re p = (LANRAREL.GetAllMailAttach_Re)protocol;
		// Accepts success and also every retcode from NET_ERROR_MAIL_INDEX_NOSPACE to
		// NET_ERROR_MAIL_RECEIVER_INDEX_NOSPACE. This relies on those enum values being
		// contiguous. For those codes, the ids listed in mail_ids are still deleted locally and
		// the error is shown afterwards. Any other retcode returns 1 and nothing is shown.
		if(p.retcode == (int)LANRAREL.NET_ERROR.NET_ERROR_SUCCESS ||
			(p.retcode >= (int)LANRAREL.NET_ERROR.NET_ERROR_MAIL_INDEX_NOSPACE && p.retcode <= (int)LANRAREL.NET_ERROR.NET_ERROR_MAIL_RECEIVER_INDEX_NOSPACE))
		{
			UEMailMan man = UEGlobal.GetMailMan();
			if (man != null && p.mail_ids.Count > 0)
			{
				for (int i = 0; i < p.mail_ids.Count; i++)
				{
					// The ushort cast keeps only the low 16 bits, so an id of 65537 becomes 1.
					ushort id = (ushort)p.mail_ids[i];
					man.DeleteMail(id);
				}
				DlgChatMail dlg = UEGlobal.GetUIMan().GetDialog<DlgChatMail>();
				if (dlg != null)
				{
					dlg.UpdateView();
				}
			}
			// A full success shows the summary tip. Range codes reach here too and are reported as
			// errors.
			if (p.retcode == (int)LANRAREL.NET_ERROR.NET_ERROR_SUCCESS)
					UEGlobal.ShowNotify(UEGlobal.GetString("MAIL_GET_ALL_ATTACH_SUCCESS"));
			else
				UEGlobal.NotifyNetError((LANRAREL.NET_ERROR)p.retcode);
		}
		else
		{
			return 1;
		}
		return 0;
	}

	static int On_Protocol_AnnounceNewMail(LANRAREL.Protocol protocol)
	{
		UESession session = UEGlobal.GetSession();
		if (null == session)
		{
			return 1;
		}
		LANRAREL.AnnounceNewMail p = (LANRAREL.AnnounceNewMail)protocol;

		//request mail list
		if (UEGlobal.GetMailMan() != null 
			&& !UEGlobal.IsServerCentral() 
			&& !UEPlayerUtil.IsHostInChaosMazeMap())
		{
			UEGlobal.GetMailMan().RequestMailList();
			ShowCenterMsgMail();
		}

		//notify
		for (int i = 0; i < p.mail_ids.Count; ++i)
		{
			// Each id is cut to ushort, then widened to uint, for the lookup in ID_SPACE_CONFIG.
			uint mailid = (ushort)p.mail_ids[i];
			DATA_TYPE type;
			SYSTEM_MAIL_CONFIG conf = UEGlobal.GetDataMan().GetData(mailid, ID_SPACE.ID_SPACE_CONFIG, out type) as SYSTEM_MAIL_CONFIG;
			// Both the as-cast and the returned type must match. A hint is shown only when its
			// text is non-empty.
			if (conf != null && type == DATA_TYPE.DT_SYSTEM_MAIL_CONFIG)
			{
				string tip = UEGlobal.GetDataMan().GetTextByID(conf.hint_text_id);
				if (!string.IsNullOrEmpty(tip))
				{
					UEGlobal.ShowNotify(tip);
				}
			}
		}
		return 0;
	}

	#region CenterMessage new mail
	#region show 
	/// <summary>
	/// Queues a NEW_MAIL message with empty text, no payload and NewMailCallback as its action.
	/// </summary>
	public static void ShowCenterMsgMail()
	{
		UEMessageCenterMan man = UEGlobal.GetMessageCenter();
		if (man != null)
		{
			man.AddMessage(string.Empty, UEMessageCenterMan.MessageType.NEW_MAIL, NewMailCallback, null);
		}
	}
	#endregion

	#region Callback

	/// <summary>
	/// Ignores both arguments. It checks the central-server and chaos-maze conditions again when
	/// the message is used. Each blocked case shows an error tip and returns without opening
	/// anything.
	/// </summary>
	static void NewMailCallback(bool b, System.Object obj)
	{
		if(UEGlobal.IsServerCentral())
		{
			UEGlobal.ShowNotify(UEGlobal.GetString("ARENA_FORBID"), DlgTipMan.MessageType.ERROR);
			return;
		}
		if (UEPlayerUtil.IsHostInChaosMazeMap())
		{
			UEGlobal.ShowNotify(UEGlobal.GetString("GENERAL_OP_FORBID"), DlgTipMan.MessageType.ERROR);
			return;
		}
		
		#region jump to mail
		// Opens the chat main dialog on its mail tab, closes the normal and friend chat panels,
		// then opens the mail panel.
		DlgChatMain dlg = UEGlobal.GetUIMan().OpenDialog<DlgChatMain>();
		if (dlg != null)
		{
			dlg.SelectMailTab();
		}
		UEGlobal.GetUIMan().CloseDialog<DlgChatNormal>();
		UEGlobal.GetUIMan().CloseDialog<DlgChatFriend>();
		UEGlobal.GetUIMan().OpenDialog<DlgChatMail>();
		#endregion
	}

	#endregion
	#endregion

	/// <summary>
	/// Removes the single mail_id without a retcode check, then refreshes the mail view if it is
	/// open.
	/// </summary>
	static int On_Protocol_DeleteMail_Re(LANRAREL.Protocol protocol)
	{
		UESession session = UEGlobal.GetSession();
		if (null == session)
		{
			return 1;
		}
		LANRAREL.DeleteMail_Re p = (LANRAREL.DeleteMail_Re)protocol;
		UEMailMan man = UEGlobal.GetMailMan();
		if (man != null)
		{
			man.DeleteMail(p.mail_id);
			DlgChatMail dlg = UEGlobal.GetUIMan().GetDialog<DlgChatMail>();
			if (dlg != null)
			{
				dlg.UpdateView();
			}
		}
		return 0;
	}

	static int On_Protocol_PlayerSendMail_Re(LANRAREL.Protocol protocol)
	{
		UESession session = UEGlobal.GetSession();
		if (null == session)
		{
			return 1;
		}

		LANRAREL.PlayerSendMail_Re p = (LANRAREL.PlayerSendMail_Re)protocol;
		LANRAREL.NET_ERROR err = (LANRAREL.NET_ERROR)p.retcode;
		if (err != LANRAREL.NET_ERROR.NET_ERROR_SUCCESS)
		{
			UEGlobal.NotifyNetError(err);
			return 1;
		}

		UEMailMan man = UEGlobal.GetMailMan();
		if (man != null)
		{
			// On success, an open mail editor is closed.
			DlgMailEdit mailEdit = UEGlobal.GetUIMan().GetDialog<DlgMailEdit>();
			if (mailEdit != null)
				mailEdit.Close();

			UEGlobal.ShowNotify(UEGlobal.GetString("MAIL_SEND_SUCCESS"));

			//Add growthy event
			if(p.attach_obj_pos != -1 && p.attach_obj_num != 0)
			{
				UEGrowthyMan.SendGrowthySocialEvent(GROWTHY_SOCIAL_RSN.SEND_PRESENT, p.receiver + "");
			}
		}
		return 0;
	}

	static int On_Protocol_BlockPlayerMail_Re(LANRAREL.Protocol protocol)
	{
		UESession session = UEGlobal.GetSession();
		if (null == session)
		{
			return 1;
		}

		LANRAREL.BlockPlayerMail_Re p = (LANRAREL.BlockPlayerMail_Re)protocol;
		LANRAREL.NET_ERROR err = (LANRAREL.NET_ERROR)p.retcode;
		if (err != LANRAREL.NET_ERROR.NET_ERROR_SUCCESS)
		{
			UEGlobal.NotifyNetError(err);
			return 1;
		}

		UEMailMan man = UEGlobal.GetMailMan();
		// On success, every listed mail is removed locally. The success tip is shown even when the
		// manager is missing or the list is empty.
		if (man != null && p.mail_ids.Count > 0)
		{
			for (int i = 0; i < p.mail_ids.Count; i++)
			{
				ushort id = (ushort)p.mail_ids[i];
				man.DeleteMail(id);
			}
			DlgChatMail dlg = UEGlobal.GetUIMan().GetDialog<DlgChatMail>();
			if (dlg != null)
			{
				dlg.UpdateView();
			}
		}
		UEGlobal.ShowNotify(UEGlobal.GetString("MAIL_BLACK_SUCCESS"));
		return 0;
	}
	#endregion Protocol

	#region Register
	/// <summary>
	/// A null handler registers nothing. ShowCenterMsgMail is public but is not bound to any
	/// protocol here.
	/// </summary>
	public static void RegisterPrtclMail(LANRAREL.ProtocolHandler handler)
	{
		if (null == handler)
		{
			return;
		}
		handler.RegisterHandler((int)LANRAREL.ProtocolType.GETMAILLIST_RE, new LANRAREL.HandlerStub(On_Protocol_GetMailList_Re, LANRAREL.HandlerExecuteMode.EXEC_IMM));
		handler.RegisterHandler((int)LANRAREL.ProtocolType.GETMAIL_RE, new LANRAREL.HandlerStub(On_Protocol_GetMail_Re, LANRAREL.HandlerExecuteMode.EXEC_IMM));
		handler.RegisterHandler((int)LANRAREL.ProtocolType.GETMAILATTACH_RE, new LANRAREL.HandlerStub(On_Protocol_GetMailAttach_Re, LANRAREL.HandlerExecuteMode.EXEC_IMM));

		handler.RegisterHandler((int)LANRAREL.ProtocolType.ANNOUNCENEWMAIL, new LANRAREL.HandlerStub(On_Protocol_AnnounceNewMail, LANRAREL.HandlerExecuteMode.EXEC_IMM));

		handler.RegisterHandler((int)LANRAREL.ProtocolType.DELETEMAIL_RE, new LANRAREL.HandlerStub(On_Protocol_DeleteMail_Re, LANRAREL.HandlerExecuteMode.EXEC_IMM));

		handler.RegisterHandler((int)LANRAREL.ProtocolType.GETALLMAILATTACH_RE, new LANRAREL.HandlerStub(On_Protocol_GetAllMailAttach_Re, LANRAREL.HandlerExecuteMode.EXEC_IMM));

		handler.RegisterHandler((int)LANRAREL.ProtocolType.PLAYERSENDMAIL_RE, new LANRAREL.HandlerStub(On_Protocol_PlayerSendMail_Re, LANRAREL.HandlerExecuteMode.EXEC_IMM));

		handler.RegisterHandler((int)LANRAREL.ProtocolType.BLOCKPLAYERMAIL_RE, new LANRAREL.HandlerStub(On_Protocol_BlockPlayerMail_Re, LANRAREL.HandlerExecuteMode.EXEC_IMM));
	}
	#endregion
}
