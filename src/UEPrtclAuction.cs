/*
 * Handles the server's auction replies and pushes their data into the auction manager and the
 * auction dialogs. RegisterPrtclPlatform binds each reply id with logic state 2, so
 * ProtocolHandler.Process runs these handlers in GAMEGAME and drops them while logging in or
 * reconnecting. The handlers share the manager from UEGlobal.GetAuctionMan. Its AuctionList, page
 * counters, HostBarlock and sold flag are changed here and read by the dialogs. Most replies check
 * retcode first and show a network error instead of changing state. Each handler returns 0.
 */
using UnityEngine;
using LANRAREL;

public class UEPrtclAuction
{
	/// <summary>
	/// Values after the first count up from 1, so MAILBOX_AUCTION_SELLER is 5; only
	/// MAILBOX_AUCTION_BUYER is set apart, at 5405.
	/// </summary>
	public enum MAIL_SENDER_TYPE
	{
		MAILBOX_NORMAL = 1,
		MAILBOX_SYSTEM,
		MAILBOX_SYSTEM_AUCTION_CLOSE,
		MAILBOX_SYSTEM_AUCTION_TIMEOUT,
		MAILBOX_AUCTION_SELLER,
		MAILBOX_AUCTION_BUYER = 5405,
	}

	#region Protocol_Re_Handler
	/// <summary>
	/// Rebuilds the sell dialog's cell list: active auctions come first as SELL cells, then auction
	/// mails as SOLD or OFF cells. Without an auction manager, the open dialog still receives an
	/// empty list.
	/// </summary>
	private static int On_Protocol_OpenSelfShop_Re( LANRAREL.Protocol protocol )
	{
        LANRAREL.AuctionOpenSelfShop_Re re = protocol as LANRAREL.AuctionOpenSelfShop_Re;
        if (re == null)
            return (0);
        if (UEGlobal.GetAuctionMan() != null)
            UEGlobal.GetAuctionMan().HostBarlock = (int)re.auction_bar_unlocked + 16;

        DlgAuctionSell dialog = UEGlobal.GetUIMan().GetDialog<DlgAuctionSell>();
        if (dialog != null)
        {
            System.Collections.Generic.List<UEAuctionMan.AuctionInfo> infolist = new System.Collections.Generic.List<UEAuctionMan.AuctionInfo>();
            for( int i=0; i<re.auction_details.Count; i++ )
			{
				LANRAREL.Rpcdata.AuctionDetail auctionInfo = re.auction_details[i] as LANRAREL.Rpcdata.AuctionDetail;
				if (UEGlobal.GetAuctionMan() != null)
				{
					UEAuctionMan.AuctionInfo info = UEGlobal.GetAuctionMan().GetAuctionInfo( auctionInfo , UEAuctionMan.AUCTIONCELL_STATE.SELL );
					infolist.Add( info );
				}
            }
            System.Collections.Generic.List<LANRAREL.Rpcdata.Mail> mailHeaders = new System.Collections.Generic.List<LANRAREL.Rpcdata.Mail>();
            for (int i = 0; i < re.auction_mails.Count; i++)
            {
                LANRAREL.Rpcdata.Mail mail = re.auction_mails[i] as LANRAREL.Rpcdata.Mail;
				if (UEGlobal.GetAuctionMan() != null)
				{
					// A mail whose sender equals MAILBOX_AUCTION_SELLER (5) becomes a SOLD cell.
					// Any other sender, 5405 included, becomes an OFF cell.
					if ( mail.header.sender == (long)MAIL_SENDER_TYPE.MAILBOX_AUCTION_SELLER )
					{
						UEAuctionMan.AuctionInfo info = UEGlobal.GetAuctionMan().GetAuctionInfo( mail , UEAuctionMan.AUCTIONCELL_STATE.SOLD );
						infolist.Add( info );
					}
					else
					{
						UEAuctionMan.AuctionInfo info = UEGlobal.GetAuctionMan().GetAuctionInfo( mail , UEAuctionMan.AUCTIONCELL_STATE.OFF );
						infolist.Add( info );
					}
				}
            }
            dialog.SetAuctionInfo(infolist);
        }
		return 0;
	}

	private static int On_Protocol_AuctionOpen_Re(LANRAREL.Protocol protocol)
	{
        LANRAREL.AuctionOpen_Re re = protocol as LANRAREL.AuctionOpen_Re;
        // The setting dialog is closed before retcode is read, so it closes even when the server
        // rejects the listing.
        UEGlobal.GetUIMan().CloseDialog<DlgAuctionSellSetting>();
        if (re.retcode != 0)
        {
            //处理错误
            UEGlobal.ShowNotify(UEGlobal.GetNetErrorMsg( ( NET_ERROR )re.retcode ), DlgTipMan.MessageType.ERROR);
            return 0;
        }
        UEAuctionMan auctionMan = UEGlobal.GetAuctionMan();
        if (auctionMan != null)
        {
			UEAuctionMan.AuctionInfo info = auctionMan.GetAuctionInfo( re.auction_detail, UEAuctionMan.AUCTIONCELL_STATE.SELL );
			// The new SELL entry goes into the manager's list before the dialog is told, so the
			// list holds it even while the sell dialog is closed.
			auctionMan.AuctionList.Add( info );
			UEGlobal.ShowNotify(UEGlobal.GetString("AUCTION_SET_OK"), DlgTipMan.MessageType.ERROR);
            DlgAuctionSell selldlg = UEGlobal.GetUIMan().GetDialog<DlgAuctionSell>();
            if (selldlg != null)
            {
				selldlg.AuctionOpen( info );
            }
			// This event carries no item data (zeros and an empty name), unlike the re-open reply.
			UEGrowthyMan.SendGrowthyAuctionEvent( GROWTHY_AUCTION_TAG.SELL, 0, string.Empty, 0 );
        }
		return 0;
	}

	private static int On_Protocol_AuctionReOpen_Re(LANRAREL.Protocol protocol)
	{
		UEGlobal.GetUIMan().CloseDialog<DlgAuctionSellSetting>();
        LANRAREL.AuctionReOpen_Re re = protocol as LANRAREL.AuctionReOpen_Re;
		if (re.retcode != 0)
        {
            //处理错误
            UEGlobal.ShowNotify(UEGlobal.GetNetErrorMsg( ( NET_ERROR )re.retcode ), DlgTipMan.MessageType.ERROR);
			return 0;
        }
        UEGlobal.ShowNotify(UEGlobal.GetString("AUCTION_SET_OK"), DlgTipMan.MessageType.ERROR);
        DlgAuctionSell selldlg = UEGlobal.GetUIMan().GetDialog<DlgAuctionSell>();
        if (selldlg != null && UEGlobal.GetAuctionMan() != null)
        {
			UEAuctionMan.AuctionInfo info = UEGlobal.GetAuctionMan().GetAuctionInfo( re.auction_detail, UEAuctionMan.AUCTIONCELL_STATE.SELL );
            // The mail-attach handler later finds OFF and SOLD cells by MailId, so the cell takes
            // the reply's mail_id here.
            info.MailId = re.mail_id;
            selldlg.AuctionReOpen( info );
        }
		// Sent after every successful re-open, with the reply's item id, name and price, whether
		// or not the dialog or manager exists.
		UEGrowthyMan.SendGrowthyAuctionEvent( GROWTHY_AUCTION_TAG.SELL, (int)re.auction_detail.info.item_id, UEDataUtil.GetItemName(re.auction_detail.info.item_id), (int)re.auction_detail.info.price );
		return 0;
	}

	/// <summary>
	/// Only reports a failing retcode; a successful reply changes nothing here.
	/// </summary>
	private static int On_Protocol_AuctionGet_Re(LANRAREL.Protocol protocol)
	{
        LANRAREL.AuctionGet_Re re = protocol as LANRAREL.AuctionGet_Re;
        if (re.retcode != 0)
        {
            //处理错误
            UEGlobal.ShowNotify(UEGlobal.GetNetErrorMsg( ( NET_ERROR )re.retcode), DlgTipMan.MessageType.ERROR);
            return 0;
        }
		return 0;
	}

    private static int On_Protocol_AuctionListWithFilters_RE(LANRAREL.Protocol protocol)
    {
        LANRAREL.AuctionListWithFilters_Re re = protocol as LANRAREL.AuctionListWithFilters_Re;
        UEAuctionMan auctionMan = UEGlobal.GetAuctionMan();
        if (auctionMan != null)
        {
            // Page values are stored before retcode is checked, so a failing reply still moves the
            // manager's page.
            auctionMan.CurPage = re.begin;
            auctionMan.TotalPage = re.total;
            // Clamps a page past the end and searches again instead of showing this reply. For
            // example, begin 5 with total 3 sets CurPage to 2 and calls AuctionSearch. Begin 0
            // fails the CurPage > 0 test, so page 0 is always shown.
            if (auctionMan.CurPage >= auctionMan.TotalPage && auctionMan.CurPage > 0)
            {
                auctionMan.CurPage = auctionMan.TotalPage - 1;
                auctionMan.AuctionSearch();
                return 0;
            }
        }

        if (re.retcode != 0)
        {
            //处理错误
            UEGlobal.ShowNotify(UEGlobal.GetNetErrorMsg( ( NET_ERROR )re.retcode ), DlgTipMan.MessageType.ERROR);
            return 0;
        }
        DlgAuctionFilter dialog = UEGlobal.GetUIMan().GetDialog<DlgAuctionFilter>();
        if (dialog != null)
        {
            // Copies the details into a typed list for the filter dialog; nothing is copied while
            // that dialog is closed.
            System.Collections.Generic.List<LANRAREL.Rpcdata.AuctionDetail> auctionInfoList = new System.Collections.Generic.List<LANRAREL.Rpcdata.AuctionDetail>();
            for (int i = 0; i < re.auction_details.Count; i++)
            {
                LANRAREL.Rpcdata.AuctionDetail info = re.auction_details[i] as LANRAREL.Rpcdata.AuctionDetail;
                auctionInfoList.Add( info );
            }
            dialog.SetAuctionInfo( auctionInfoList );
        }
        return 0;
    }

	private static int On_Protocol_AuctionBid_Re(LANRAREL.Protocol protocol)
	{
        LANRAREL.AuctionBid_Re re = protocol as LANRAREL.AuctionBid_Re;
        // The search refresh runs before retcode is checked, so an open filter dialog refreshes
        // after both failed and successful bids.
        DlgAuctionFilter dialog = UEGlobal.GetUIMan().GetDialog<DlgAuctionFilter>();
        if (dialog != null && UEGlobal.GetAuctionMan() != null)
        {
            UEGlobal.GetAuctionMan().AuctionSearch();
        }
        if (re.retcode != 0)
        {
            //处理错误
            UEGlobal.ShowNotify(UEGlobal.GetNetErrorMsg(( NET_ERROR )re.retcode), DlgTipMan.MessageType.ERROR);
            return 0;
        }
        UEGlobal.ShowNotify(UEGlobal.GetString("AUCTION_BID"), DlgTipMan.MessageType.ERROR);
        
        if (dialog != null)
        {
            dialog.BuyOk();
        }
		// The buy event uses the item id, name and price from the reply's info.
		UEGrowthyMan.SendGrowthyAuctionEvent( GROWTHY_AUCTION_TAG.BUY, (int)re.info.item_id, UEDataUtil.GetItemName(re.info.item_id), (int)re.info.price );
        return 0;
    }

    private static int On_Protocol_AuctionClose_Re(LANRAREL.Protocol protocol)
    {
        LANRAREL.AuctionClose_Re re = protocol as LANRAREL.AuctionClose_Re;
        if (re.retcode != 0)
        {
            //处理错误
            UEGlobal.ShowNotify(UEGlobal.GetNetErrorMsg(( NET_ERROR )re.retcode), DlgTipMan.MessageType.ERROR);
            return 0;
        }
        UEGlobal.ShowNotify(UEGlobal.GetString("AUCTION_CLOSE_OK"), DlgTipMan.MessageType.ERROR);

        DlgAuctionSell dialog = UEGlobal.GetUIMan().GetDialog<DlgAuctionSell>();
        if (dialog != null)
        {
            dialog.AuctionClose(re.auction_id, re.mail_id);
        }
		// The cancel event carries no item data.
		UEGrowthyMan.SendGrowthyAuctionEvent( GROWTHY_AUCTION_TAG.CANCEL, 0, string.Empty, 0 );
		return 0;
    }

    private static int On_Protocol_GetAuctionMailAttach_Re( LANRAREL.Protocol protocol )
	{
        LANRAREL.GetAuctionMailAttach_Re re = protocol as LANRAREL.GetAuctionMailAttach_Re;
        // A retcode of 301 is handled like 0 and goes on to the normal collection path.
        if (re.retcode != 0 && re.retcode != 301)
        {
            //处理错误
            UEGlobal.ShowNotify(UEGlobal.GetNetErrorMsg( ( NET_ERROR )re.retcode ), DlgTipMan.MessageType.ERROR);
            return 0;
        }
        // The put-bag notice appears only when have_cash is 0.
        if (re.have_cash == 0)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("AUCTION_PUTBAG"), DlgTipMan.MessageType.ERROR);
        }
        UEAuctionMan auctionMan = UEGlobal.GetAuctionMan();
        if (auctionMan != null)
        {
            int deletePos = -1;
            // Scans only OFF and SOLD cells and keeps the last index whose MailId matches
            // re.mail_id. If cells 1 and 4 match, only cell 4 is removed.
            for (int i = 0; i < auctionMan.AuctionList.Count; i++)
            {
                if (auctionMan.AuctionList[i].state == UEAuctionMan.AUCTIONCELL_STATE.OFF ||
                    auctionMan.AuctionList[i].state == UEAuctionMan.AUCTIONCELL_STATE.SOLD)
                {
                    if (auctionMan.AuctionList[i].MailId == re.mail_id)
                    {
                        deletePos = i;
                    }
                }
            }
            if (deletePos >= 0 && deletePos < auctionMan.AuctionList.Count)
            {
                auctionMan.AuctionList.RemoveAt(deletePos);
            }
        }
		// This call runs only when the auction manager lookup above returned a manager.
		if (auctionMan != null)
			auctionMan.CheckHaveSoldAuciton();
        // These dialog updates run whether or not a manager was found.
        UEGlobal.GetUIMan().CloseDialog<DlgAuctionSellSetting>();
        DlgAuctionSell dialog = UEGlobal.GetUIMan().GetDialog<DlgAuctionSell>();
        if (dialog != null)
        {
            dialog.AuctionPutBag(re.mail_id);
        }
        return 0;
    }

    private static int On_Protocol_AuctionNotify(LANRAREL.Protocol protocol)
    {
        LANRAREL.AuctionNotify auctionNotify = protocol as LANRAREL.AuctionNotify;
		// Sets the manager's sold flag, then calls UEC2SDlv.AuctionOpenSelfShop only while the
		// sell dialog is open.
		UEAuctionMan auctionMan = UEGlobal.GetAuctionMan();
		if( auctionMan != null )
		{
			auctionMan.HaveSoldAuction = true;
		}
        DlgAuctionSell dialog = UEGlobal.GetUIMan().GetDialog<DlgAuctionSell>();
        if (dialog != null)
        {
            UEC2SDlv.AuctionOpenSelfShop();
        }
        return 0;
    }

	/// <summary>
	/// No retcode is read, so the success notice is shown and the bar count updated (when a manager
	/// exists) for every reply of this type.
	/// </summary>
	private static int On_Protocol_UnlockAuctionBar_Re( LANRAREL.Protocol protocol )
	{
		LANRAREL.UnlockAuctionBar_Re auctionUnlockBarRe = protocol as LANRAREL.UnlockAuctionBar_Re;

		UEGlobal.ShowNotify( UEGlobal.GetString( "AUCTION_UNLOCK_OK" ), DlgTipMan.MessageType.ERROR );

		UEAuctionMan auctionMan = UEGlobal.GetAuctionMan();
		if( auctionMan != null )
		{
			// Uses the same formula as the self-shop reply: the unlocked count plus 16.
			auctionMan.HostBarlock = ( int )auctionUnlockBarRe.auction_bar_unlocked + 16;
		}

		DlgAuctionSell dialog = UEGlobal.GetUIMan().GetDialog<DlgAuctionSell>();
		if( dialog != null )
		{
			UEC2SDlv.AuctionOpenSelfShop();
		}
		return 0;
	}
    #endregion

    /// <summary>
    /// Every id here uses logic state 2. RegisterHandler keeps an earlier stub if an id is already
    /// taken.
    /// </summary>
    public static void RegisterPrtclPlatform(ProtocolHandler handler)
    {
        if (handler == null)
            return;

        handler.RegisterHandler(1026,
            new HandlerStub(On_Protocol_OpenSelfShop_Re, 2));
        handler.RegisterHandler(1001,
            new HandlerStub(On_Protocol_AuctionOpen_Re, 2));
        handler.RegisterHandler(1005,
            new HandlerStub(On_Protocol_AuctionGet_Re, 2));
        handler.RegisterHandler(1014,
            new HandlerStub(On_Protocol_AuctionListWithFilters_RE, 2));
        handler.RegisterHandler(1007,
            new HandlerStub(On_Protocol_AuctionBid_Re, 2));
        handler.RegisterHandler(1019,
            new HandlerStub(On_Protocol_AuctionClose_Re, 2));
        handler.RegisterHandler(1038,
            new HandlerStub(On_Protocol_AuctionReOpen_Re, 2));
        handler.RegisterHandler(1035,
            new HandlerStub(On_Protocol_GetAuctionMailAttach_Re, 2));
        handler.RegisterHandler(1039,
            new HandlerStub(On_Protocol_AuctionNotify, 2));
		handler.RegisterHandler(1046,
			new HandlerStub(On_Protocol_UnlockAuctionBar_Re, 2));
    }
}
