/*
 * Client-side handlers for homeland server replies: each downcasts the generic command with as,
 * does nothing when the type does not match, hands the data to the homeland or maid manager or to
 * dialogs that exist, and returns 0. RegistGSCmdHomeLand binds them to their command ids on a
 * UEGSCmdHandler. Auction and cancel-bid replies request fresh house info with
 * UEC2SCmd.GetHouseInfo. That reply lands in On_GSCmd_Home_Get_House_Info_Re, which refreshes the
 * auction dialogs and, when the manager holds a house the host is trying to buy, checks funds
 * before opening the buy dialog.
 */
using UnityEngine;

public class UEGSCmdHomeLand {
	public UEGSCmdHomeLand()
	{
	}

	//出售的领地
	static public int On_GSCmd_HOUSE_INFOS(UEGSCmd gsCmd)
	{
		// Clears the manager's house list and refills it from the synced array, so the list
		// mirrors the latest message rather than accumulating; nothing changes when the manager or
		// its list is missing.
		UEGSS2CSyncHouseInfo syncHouse = gsCmd as UEGSS2CSyncHouseInfo;

		if(syncHouse != null)
		{
			UEHomeLandMan homeLand = UEGlobal.GetHomelandMan();
			if(homeLand != null && homeLand.houseInfoList != null)
			{
				homeLand.houseInfoList.Clear();

				//保存
				for(int iIndex = 0; iIndex < syncHouse.infos.Length; iIndex++)
				{
					homeLand.houseInfoList.Add(syncHouse.infos[iIndex]);
				}
				// The share dialog redraws its houses only while it is shown; a hidden one is left
				// as is.
				DlgHomeObjectMsgShare share = UIManager.Instance.GetDialog<DlgHomeObjectMsgShare>();
				if(share != null && share.IsShow())
				{
					share.UpdateHouses();
				}
			}
		}
		return 0;
	}

    //竞拍结果返回
    static public int On_GSCmd_HOME_AUCTION_RE(UEGSCmd gsCmd)
    {
        UEGSS2CHomeAcutionRe acutionReInfo = gsCmd as UEGSS2CHomeAcutionRe;

        // The house info goes to the manager before the retcode is looked at, so it is applied
        // whether or not the bid succeeded.
        if (acutionReInfo != null)
        {
			UEHomeLandMan homeLand = UEGlobal.GetHomelandMan();
			if(homeLand != null && homeLand.houseInfoList != null)
			{
                homeLand.OnMsgHouseInfo(acutionReInfo.info);
			}
        }

        // Both outcomes end by requesting the same house's info again; that reply goes through
        // On_GSCmd_Home_Get_House_Info_Re and brings the dialogs up to date.
        if (acutionReInfo != null && acutionReInfo.info != null) 
		{
			if(acutionReInfo.retcode == 0)
			{
				DlgHomeAuctionFilter homeAuction = UIManager.Instance.GetDialog<DlgHomeAuctionFilter>();
                if (homeAuction != null)
                {
                    homeAuction.UpdateHouseInfo(acutionReInfo);
                }

				UEGlobal.ShowNotify(UEGlobal.GetString("HOME_BID_SUCCESS"),DlgTipMan.MessageType.ERROR, false);

				UEC2SCmd.GetHouseInfo(acutionReInfo.world_id, acutionReInfo.info.house_id);
			}else
			{
                // A non-zero retcode is cast to a GS_ERROR value to fetch its error text.
                UEGlobal.ShowNotify(UEGlobal.GetGSErrorMsg((LANRAREL.GS_ERROR)acutionReInfo.retcode), DlgTipMan.MessageType.ERROR, false);
			
				UEC2SCmd.GetHouseInfo(acutionReInfo.world_id, acutionReInfo.info.house_id);
			}
		}

        return 0;
    }

    //升级家具结果返回
    static public int On_GsCmd_Furniture_Upgrade_Re(UEGSCmd gsCmd)
    {
        UEGSS2CFurnitureUpgradeRe acutionReInfo = gsCmd as UEGSS2CFurnitureUpgradeRe;

        if (acutionReInfo != null)
        {
            UEHomeLandMan homeLand = UEGlobal.GetHomelandMan();
            // Like most homeland handlers here, the reply is forwarded only when the manager and
            // its house list both exist, and is dropped otherwise.
            if (homeLand != null && homeLand.houseInfoList != null)
            {
                homeLand.OnMsgUpgradeFurniture(acutionReInfo);
            }
        }

        return 0;
    }

	//购买结果返回
	static public int On_GSCmd_BUY_FURNITURE_RE(UEGSCmd gsCmd)
	{
		UEGSS2CBuyFurnitureRe buyReInfo = gsCmd as UEGSS2CBuyFurnitureRe;
		
		if(buyReInfo != null)
		{
			UEHomeLandMan homeLand = UEGlobal.GetHomelandMan();
			if(homeLand != null && homeLand.houseInfoList != null)
			{
				homeLand.OnMsgBuyFurniture(buyReInfo);
			}
		}
		
		return 0;
	}

	//放置家具结果
	static public int On_GSCmd_PUT_FURNITURE_RE(UEGSCmd gsCmd)
	{
		UEGSS2CPutFurnitureRe putReInfo = gsCmd as UEGSS2CPutFurnitureRe;
		
		if(putReInfo != null)
		{
			UEHomeLandMan homeLand = UEGlobal.GetHomelandMan();
			if(homeLand != null && homeLand.houseInfoList != null)
			{
				homeLand.OnMsgPutFurniture(putReInfo);
			}
		}
		return 0;
	}

	//通知客户端领取女仆
	static public int On_GSCmd_GET_MAID_RE(UEGSCmd gsCmd)
	{
		UEGSS2CHomeGetMaidRe gsHomeGetMaidRe = gsCmd as UEGSS2CHomeGetMaidRe;
		
		if(gsHomeGetMaidRe != null)
		{
			UEHomeMaidMan maidMan = UEGlobal.GetHomeMaidMan();
			// Maid replies go to the maid manager and, unlike the homeland replies, need no house
			// list.
			if(maidMan !=  null)
			{
				maidMan.OnMsgHomeGetMaidRe(gsHomeGetMaidRe);
			}
		}
		return 0;
	}

	//激活女仆
	static public int On_GSCmd_ACTIVE_MAID_RE(UEGSCmd gsCmd)
	{
		UEGSS2CHomeActiveMaidRe gsHomeActiveMaidRe = gsCmd as UEGSS2CHomeActiveMaidRe;
		
		if(gsHomeActiveMaidRe != null)
		{
			UEHomeMaidMan maidMan = UEGlobal.GetHomeMaidMan();
			if(maidMan !=  null)
			{
				maidMan.OnMsgHomeActiveMaidRe(gsHomeActiveMaidRe);
			}
		}
		return 0;
	}

	//互动 返回
	static public int On_GSCmd_INTERACTION_RE(UEGSCmd gsCmd)
	{
		UEGSS2CHomeInteractionRe gsS2CInteractionRe =  gsCmd as UEGSS2CHomeInteractionRe;
		
		if (gsS2CInteractionRe != null) 
		{
			UEHomeLandMan homeLand = UEGlobal.GetHomelandMan();
			if(homeLand != null && homeLand.houseInfoList != null)
			{
				// Interaction start and end replies go to separate manager methods under the same
				// manager and list guard.
				homeLand.OnMsgStarInteractionAction(gsS2CInteractionRe);
			}
		}
		return 0;
	}
	
	//互动 结束
	static public int On_GSCmd_INTERACTION_END_RE(UEGSCmd gsCmd)
	{
		UEGSS2CHomeInteractionEndRe  gsS2CEndInterAction = gsCmd as UEGSS2CHomeInteractionEndRe;
		
		if(gsS2CEndInterAction != null)	
		{
			UEHomeLandMan homeLand = UEGlobal.GetHomelandMan();
			if(homeLand != null && homeLand.houseInfoList != null)
			{
				homeLand.OnMsgEndInteractionAction(gsS2CEndInterAction);
			}
		} 
		return 0;
	}

	//同步家具属性
	static public int On_GSCmd_SYCN_FURNITURE_RE(UEGSCmd gsCmd)
	{
		UEGSS2CSyncFurnitureInfo sycnFurnitureInfo = gsCmd as UEGSS2CSyncFurnitureInfo;
		
		if(sycnFurnitureInfo != null)
		{
			UEHomeLandMan homeLand = UEGlobal.GetHomelandMan();
			if(homeLand != null && homeLand.houseInfoList != null)
			{
				homeLand.OnMsgSyncFurnitureInfo(sycnFurnitureInfo);
			}
		}
		return 0;
	}

	//拍卖活动详情
	static public int On_GSCmd_Home_Get_House_Info_Re(UEGSCmd gscmd)
	{
		UEGSS2CHomeGetHouseInfoRE homeHouseInfo = gscmd as UEGSS2CHomeGetHouseInfoRE;

        if (homeHouseInfo == null)
            return 0;

        // The house info is pushed to the auction filter dialog and the new-home dialog, each only
        // if it exists, before the purchase check below.
        DlgHomeAuctionFilter homeAuctin = UIManager.Instance.GetDialog<DlgHomeAuctionFilter>();
        if (homeAuctin != null)
        {
            homeAuctin.UpdateHouseInfo(homeHouseInfo);
        }

        DlgHomeNew dlgNew = UIManager.Instance.GetDialog<DlgHomeNew>();
        if(dlgNew != null)
        {
            dlgNew.OnHouseInfoReceive(homeHouseInfo);
        }

		//如果玩家尝试点击领地购买 此处代码用来检验其是否符合购买资格
		UEHomeLandMan homeLand = UEGlobal.GetHomelandMan();
		// The purchase check runs only when the manager reports a pending house; paths that reach
		// the end clear that pending house, but the early returns for too little money leave it
		// set.
		if (homeLand != null && homeLand.IsHostTryingToBiddingAnyHouse())
		{
			UEHomeLandMan.HostHouseInfo onBidHouse = homeLand.GetOnBidHouseInfo();
			if(onBidHouse != null)
			{
				DATA_TYPE datatype;
				// The pending house's tid is looked up in the config data space; a record that is
				// not a HOME_CONFIG gives null and skips the check.
				HOME_CONFIG localHomeData = UEGlobal.GetDataMan().GetData((uint)onBidHouse.tid, ID_SPACE.ID_SPACE_CONFIG, out datatype) as HOME_CONFIG;

			    // The reply must be for the pending house, matched on both world id and house id;
			    // a reply about any other house skips straight to clearing the pending entry.
			    if(localHomeData != null && onBidHouse.world_id == homeHouseInfo.info.world_id && localHomeData.house_id == homeHouseInfo.info.house_id)
				{					
					// Available funds are the host's pack count of a single fixed item id;
					// myRestMoney is a plain copy that the price comparisons below use.
					int myHaveMoney = UEGlobal.GetHostPackSet().GetItemNum(2523);

					int myRestMoney = myHaveMoney;

					// In the auction state the floor is the config's auction_base_price: below it
					// a two-button box offers the cash welfare page, otherwise the buy dialog
					// opens at that base price.
					if (homeHouseInfo.info.house_state == (int)UEHomeLandMan.HomeSellingState.AUTION)
					{
						if(myRestMoney < localHomeData.auction_base_price)
						{
							int iStyle = (int)DlgMsgBox.MB_STYLE.MBS_2_BUTTON;
						
							UEGlobal.PopupMsgBox((DlgMsgBox.MB_STYLE)iStyle, UEGlobal.GetString("HOME_PRICE_LOWWERLIMIT2"),"",
							                     UEHomeLandMan.GoToHomeCashWelfarePage,
							                     null, null, null, false, false, false);
							
							return 0;	
						}
						
						// The dialog is opened, then given the config and the reply's world id
						// before its price is set.
						DlgHomeAuctionBuy bidDlg = UIManager.Instance.OpenDialog<DlgHomeAuctionBuy>();
						
						if(bidDlg != null)
						{
							bidDlg.SetInfo(localHomeData, homeHouseInfo.info.world_id);
							bidDlg.SetPrice(localHomeData.auction_base_price);
						}
					}
					else 
					{
						// For a house on sale the buy dialog asks price plus ten percent, rounded:
						// with price 1000 the target is Round(1100f) = 1100, so funds under 1000
						// show LOWWERLIMIT2, funds from 1000 to 1099 show LOWWERLIMIT3, and 1100
						// or more open the dialog priced at 1100.
						if(homeHouseInfo.info.house_state == (int)UEHomeLandMan.HomeSellingState.SELLING)
						{
							if(myRestMoney < homeHouseInfo.info.price)
							{
								int iStyle = (int)DlgMsgBox.MB_STYLE.MBS_2_BUTTON;

								UEGlobal.PopupMsgBox((DlgMsgBox.MB_STYLE)iStyle, UEGlobal.GetString("HOME_PRICE_LOWWERLIMIT2"),"",
								                     UEHomeLandMan.GoToHomeCashWelfarePage,
								                     null, null, null, false, false, false);
								
								return 0;				
							}
							
							if(myRestMoney < (int)Mathf.Round(homeHouseInfo.info.price * 1.1f) 
							   && myRestMoney >= homeHouseInfo.info.price)
							{
								int iStyle = (int)DlgMsgBox.MB_STYLE.MBS_2_BUTTON;	
								
								UEGlobal.PopupMsgBox((DlgMsgBox.MB_STYLE)iStyle, UEGlobal.GetString("HOME_PRICE_LOWWERLIMIT3"),"",
								                     UEHomeLandMan.GoToHomeCashWelfarePage,
								                     null, null, null, false, false, false);	
								
								return 0;				
							}
							
							DlgHomeAuctionBuy bidDlg = UIManager.Instance.OpenDialog<DlgHomeAuctionBuy>();
							
							if(bidDlg!= null)
                            {
								bidDlg.SetInfo(localHomeData, homeHouseInfo.info.world_id);
								bidDlg.SetPrice((int)Mathf.Round(homeHouseInfo.info.price * 1.1f));
							}
						}
						else if(homeHouseInfo.info.house_state == (int)UEHomeLandMan.HomeSellingState.HAS_OWNER)
						{
							UEGlobal.ShowNotify(UEGlobal.GetString("HOME_SOLD_OUT"), DlgTipMan.MessageType.ERROR, false);	
						}
						else if(homeHouseInfo.info.house_state == (int)UEHomeLandMan.HomeSellingState.CLOSE)
						{
							UEGlobal.ShowNotify(UEGlobal.GetString("HOME_CLOSE"), DlgTipMan.MessageType.ERROR, false);	
						}
					}
				}					
			}

			homeLand.ClearOnBidHouseInfo(); //消除待竞拍领地信息
		}
		return 0;
	}

	//拍卖活动请求返回
	static public int On_GsCmd_Get_All_House_Info_Re(UEGSCmd gscmd)
	{
		UEGSS2CHomeGetAllHouseInfoRe homeAllHouseInfo = gscmd as UEGSS2CHomeGetAllHouseInfoRe;
		
		// The full house listing is passed to the auction filter dialog if it exists; with no
		// dialog the data is dropped.
		if (homeAllHouseInfo != null) 
		{
            DlgHomeAuctionFilter homeAuctin = UIManager.Instance.GetDialog<DlgHomeAuctionFilter>();
            if (homeAuctin != null)
            {
                homeAuctin.SetHomeAllHouseData(homeAllHouseInfo);
            }
		}
		return 0;
	}

	//取消拍卖
	static public int On_GsCmd_Home_Cancel_Bid_Re(UEGSCmd gscmd)
	{
		UEGSS2CHomeCancelBidRe canelBidInfo = gscmd as UEGSS2CHomeCancelBidRe;
		
		if(canelBidInfo != null)
		{
			// Result 0 is success; either way the house's info is requested again so its auction
			// state is refreshed.
			if(canelBidInfo.result == 0)
			{
				UEGlobal.ShowNotify(UEGlobal.GetString("HOME_CANCEL_SUCCESS"), DlgTipMan.MessageType.ERROR, false);
			}else
			{
				UEGlobal.ShowNotify(UEGlobal.GetString("HOME_CANCEL_FAIL"), DlgTipMan.MessageType.ERROR, false);
			}
			
			UEC2SCmd.GetHouseInfo(canelBidInfo.world_id, canelBidInfo.house_id);
		}
		return 0;
	}

	//开始装修结果返回
	static public int On_GSCmd_BEGIN_DECORATION_RE(UEGSCmd gsCmd)
	{
		UEGSS2CHomeBeginDecorationRe beginDecorationRe = gsCmd as UEGSS2CHomeBeginDecorationRe;
		
		if( beginDecorationRe != null)
		{
			UEHomeLandMan homeLand = UEGlobal.GetHomelandMan();
			if(homeLand != null && homeLand.houseInfoList != null)
			{
				homeLand.OnMsgBeginDecoratuin(beginDecorationRe);
			}
		}
		return 0;
	}

	//领地住户同步
	static public int On_GsCmd_Host_Home_Sync(UEGSCmd gsCmd)
	{
		UEGSS2CHostHomeInfoSync syncHostHome = gsCmd as UEGSS2CHostHomeInfoSync;
		
		// The manager is updated first, then the host-home dialog and the filter-buy dialog
		// refresh; those refreshes run even when the manager update was skipped.
		if(syncHostHome != null)
		{
			UEHomeLandMan homeLand = UEGlobal.GetHomelandMan();
			
			if(homeLand != null && homeLand.houseInfoList != null)
			{
				homeLand.SyncHostHomeInfo(syncHostHome);
			}

			//更新每个领地信息
            DlgHomeInfo hostHome = UIManager.Instance.GetDialog<DlgHomeInfo>();
            if (hostHome != null)
            {
                hostHome.UpdateHostHomeInfo();
            }

            DlgHomeAuctionFilterBuy homeAcu = UIManager.Instance.GetDialog<DlgHomeAuctionFilterBuy>();
            if (homeAcu != null)
            {
                homeAcu.ReFresh();
            }
		}
		return 0;
	}

	//领地库存查询返回
	static public int On_GsCmd_Home_Inventory_Query_Re(UEGSCmd gsCmd)
	{
		UEGSS2CHomeInvertoryQueryRe homeInvertory = gsCmd as UEGSS2CHomeInvertoryQueryRe;
		// Inventory data, also requested after a successful normal purchase, feeds only the
		// filter-buy dialog.
		if(homeInvertory != null)
		{

            DlgHomeAuctionFilterBuy homeAcu = UIManager.Instance.GetDialog<DlgHomeAuctionFilterBuy>();
            if (homeAcu != null)
            {
                homeAcu.SetHomeAllHouseData(homeInvertory);
            }
		}
		return 0;
	}

	//领地购买结果返回
	static public int On_GsCmd_Home_Normal_House_Buy_Re(UEGSCmd gsCmd)
	{
		UEGSS2CHomeNormalHouseBuyRe normalHouseBuy = gsCmd as UEGSS2CHomeNormalHouseBuyRe;
		if(normalHouseBuy != null)
		{
			// On success the handler asks for a new inventory query, whose reply reaches
			// On_GsCmd_Home_Inventory_Query_Re, refreshes the host-home dialog and returns early;
			// any non-zero result falls through to the failure notice.
			if(normalHouseBuy.result == 0)
			{
				UEGlobal.ShowNotify(UEGlobal.GetString("HOME_BUY_SUCCESS"), DlgTipMan.MessageType.SPECIAL, false);

				//刷新购买数据
				UEC2SCmd.HomeInventoryQuery();
				
				//我的领地信息
                DlgHomeInfo hostHome = UIManager.Instance.GetDialog<DlgHomeInfo>();
                if (hostHome != null)
                {
                    hostHome.UpdateHostHomeInfo();
                }

				return 0;
			}

			
			UEGlobal.ShowNotify(UEGlobal.GetString("HOME_BUY_FAIL"), DlgTipMan.MessageType.ERROR, false);
		}
		return 0;
	}

    //放弃领地
    //领地出售，取消出售
    static public int On_GsCmd_Home_Release_Re(UEGSCmd gsCmd)
    {
        UEGSS2CHomeReleaseRe releaseInfo = gsCmd as UEGSS2CHomeReleaseRe;

        if(releaseInfo != null)
        {
            // 1 是放弃，0 是取消
            if(releaseInfo.releaseType == 0)
            {
                if (releaseInfo.result == 0)
                {
                    UEGlobal.ShowNotify(UEGlobal.GetString("HOME_CANCEL_SUCCESS"), DlgTipMan.MessageType.ERROR, false);
                }
                else
                {
                    UEGlobal.ShowNotify(UEGlobal.GetString("HOME_CANCEL_FAIL"), DlgTipMan.MessageType.ERROR, false);
                }
            }
            else if(releaseInfo.releaseType == 1)
            {
                if (releaseInfo.result == 0)
                {
                    UEGlobal.ShowNotify(UEGlobal.GetString("HOME_GIVEUP_CANCEL_SUCCESS"), DlgTipMan.MessageType.ERROR, false);
                }
                else
                {
                    UEGlobal.ShowNotify(UEGlobal.GetString("HOME_GIVEUP_CANCEL_FAIL"), DlgTipMan.MessageType.ERROR, false);
                }
            }
        }
        return 0;
    }

	//资金池金额存入返回
	static public int On_GsCmd_Home_MainTain_ChangeMoney_Re(UEGSCmd gsCmd)
	{
		UEGSS2CHomeMainTainChangeMoneyRe maintanChangeMoney = gsCmd as UEGSS2CHomeMainTainChangeMoneyRe;
		
		if(maintanChangeMoney != null)	
		{
			DlgHomeInfo hostHome = UIManager.Instance.GetDialog<DlgHomeInfo>();
			// Here result is a bool: true hands the reply to the host-home dialog, false shows a
			// failure notice, and with no dialog present neither happens.
			if(hostHome != null && maintanChangeMoney.result == true)
			{
				hostHome.OnMainTainChangeMoneyRe(maintanChangeMoney);
			}else if (hostHome != null && maintanChangeMoney.result == false)
			{
				UEGlobal.ShowNotify(UEGlobal.GetString("HOME_MAINTAIN_SAVE_FAIL"), DlgTipMan.MessageType.ERROR, false);
			}
		}
		return 0;
	}

	//室内环境升级返回
	static public int On_GsCmd_Home_Indoor_Update_Re(UEGSCmd gsCmd)
	{
		UEGSS2CHomeIndoorUpdateRe indoorUpdate = gsCmd as UEGSS2CHomeIndoorUpdateRe;
		
		if(indoorUpdate != null)
		{
            // Result 0 is success and uses the SPECIAL notice type; other values show the failure
            // text.
            if (indoorUpdate.result == 0)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("HOME_UPDATE_SUCCESS"), DlgTipMan.MessageType.SPECIAL, false);
            }
            else
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("HOME_UPDATE_FAIl"), DlgTipMan.MessageType.ERROR, false);
            }
		}
		
		return 0;
	}

	//领地开启结果
	static public int On_GsCmd_LandMark_Active_Re(UEGSCmd gsCmd)
	{
		UEGSS2CHomeLandMarkActiveRe activeHomeLand = gsCmd as UEGSS2CHomeLandMarkActiveRe;
		
		if(activeHomeLand != null)
		{
			// Result 0 picks the success text; both outcomes use the ERROR notice type.
			if(activeHomeLand.result == 0)
			{
				UEGlobal.ShowNotify(UEGlobal.GetString("HOME_ACTIVE_SUCCESS"), DlgTipMan.MessageType.ERROR, false);
			}else {
				
				UEGlobal.ShowNotify(UEGlobal.GetString("HOME_ACTIVE_FAIL"), DlgTipMan.MessageType.ERROR, false);
			}
		}
		return 0;
	}

	//获取访客收益结果返回
	static public int On_GsCmd_Home_Vistor_Gather_Re(UEGSCmd gsCmd)
	{
		UEGSS2CHomeVistorGatherResult homeVistorGetratherResult = gsCmd as UEGSS2CHomeVistorGatherResult;
		
		if(homeVistorGetratherResult != null)
		{
			// Unlike the other handlers this one opens its dialog rather than looking up an
			// existing one, then fills it from the reply.
			DlgHomeBoardReward  dlgRewardResult = UEGlobal.GetUIMan().OpenDialog<DlgHomeBoardReward>();
			if(dlgRewardResult != null)
			{
				dlgRewardResult.Init(homeVistorGetratherResult);
			}
		}
		return 0;
	}

	//房主领取结果返回
	static public int On_GsCmd_Home_Owner_Obtain_Re(UEGSCmd gsCmd)
	{
		// Registered so this command finds a handler in ProcessCmd and is not logged as unhandled;
		// the handler returns 0 with no other effect.
		UEGSS2CHomeOwnerObtainResult homeOwnerObtain = gsCmd as UEGSS2CHomeOwnerObtainResult;

		return 0;
	}

	public static void RegistGSCmdHomeLand(UEGSCmdHandler handler)
	{
		// A null handler makes registration a no-op.
		if(handler == null)
		{
			return;
		}

		// Each id is bound through RegisterCmdHandler, which keeps an earlier handler for the same
		// id, so an id already claimed by a group registered before this one would not reach these
		// methods.
		handler.RegisterCmdHandler((int)LANRAREL.GSP_CMD.GSP_CMD_HOUSE_INFOS, On_GSCmd_HOUSE_INFOS);
		handler.RegisterCmdHandler((int)LANRAREL.GSP_CMD.GSP_CMD_HOME_AUCTION_RE, On_GSCmd_HOME_AUCTION_RE);
		handler.RegisterCmdHandler((int)LANRAREL.GSP_CMD.GSP_CMD_BUY_FURNITURE_RE, On_GSCmd_BUY_FURNITURE_RE);
		handler.RegisterCmdHandler((int)LANRAREL.GSP_CMD.GSP_CMD_PUT_FURNITURE_RE, On_GSCmd_PUT_FURNITURE_RE);
		handler.RegisterCmdHandler((int)LANRAREL.GSP_CMD.GSP_CMD_SYCN_FURNITURE_RE, On_GSCmd_SYCN_FURNITURE_RE);
		handler.RegisterCmdHandler((int)LANRAREL.GSP_CMD.GSP_CMD_HOME_GET_HOUSE_INFO_RE, On_GSCmd_Home_Get_House_Info_Re);
		handler.RegisterCmdHandler((int)LANRAREL.GSP_CMD.GSP_CMD_HOME_GET_ALL_HOUSE_INFO_RE, On_GsCmd_Get_All_House_Info_Re);
		handler.RegisterCmdHandler((int)LANRAREL.GSP_CMD.GSP_CMD_BEGIN_DECORATION_RE, On_GSCmd_BEGIN_DECORATION_RE);
		handler.RegisterCmdHandler((int)LANRAREL.GSP_CMD.GSP_CMD_HOME_CANCEL_BID_RE, On_GsCmd_Home_Cancel_Bid_Re);
		handler.RegisterCmdHandler((int)LANRAREL.GSP_CMD.GSP_CMD_HOME_INFO_SYNC, On_GsCmd_Host_Home_Sync);
		handler.RegisterCmdHandler((int)LANRAREL.GSP_CMD.GSP_CMD_HOME_NORMAL_HOUSE_BUY_RE, On_GsCmd_Home_Normal_House_Buy_Re);
		handler.RegisterCmdHandler((int)LANRAREL.GSP_CMD.GSP_CMD_HOME_INVENTORY_QUERY_RE, On_GsCmd_Home_Inventory_Query_Re);
		handler.RegisterCmdHandler((int)LANRAREL.GSP_CMD.GSP_CMD_HOME_RELEASE_RE, On_GsCmd_Home_Release_Re);
		handler.RegisterCmdHandler((int)LANRAREL.GSP_CMD.GSP_CMD_HOME_GET_MAID_RE, On_GSCmd_GET_MAID_RE);
		handler.RegisterCmdHandler((int)LANRAREL.GSP_CMD.GSP_CMD_HOME_ACTIVE_MAID_RE, On_GSCmd_ACTIVE_MAID_RE);
		handler.RegisterCmdHandler((int)LANRAREL.GSP_CMD.GSP_CMD_HOME_INTERACTION_RE, On_GSCmd_INTERACTION_RE);
		handler.RegisterCmdHandler((int)LANRAREL.GSP_CMD.GSP_CMD_HOME_MAINTAIN_CHANGE_MONEY_RE, On_GsCmd_Home_MainTain_ChangeMoney_Re);
		handler.RegisterCmdHandler((int)LANRAREL.GSP_CMD.GSP_CMD_HOME_INTERACTION_END_RE, On_GSCmd_INTERACTION_END_RE);
		handler.RegisterCmdHandler((int)LANRAREL.GSP_CMD.GSP_CMD_INDOOR_UPDATE_RE, On_GsCmd_Home_Indoor_Update_Re);
		handler.RegisterCmdHandler((int)LANRAREL.GSP_CMD.GSP_CMD_LANDMARK_ACTIVE_RE, On_GsCmd_LandMark_Active_Re);
		handler.RegisterCmdHandler((int)LANRAREL.GSP_CMD.GSP_CMD_VISITOR_GATHER_RE, On_GsCmd_Home_Vistor_Gather_Re);
		handler.RegisterCmdHandler((int)LANRAREL.GSP_CMD.GSP_CMD_HOME_OWNER_OBTAIN_RE, On_GsCmd_Home_Owner_Obtain_Re);
        handler.RegisterCmdHandler((int)LANRAREL.GSP_CMD.GSP_CMD_HOME_FURNITURE_UPGRADE_RE, On_GsCmd_Furniture_Upgrade_Re);
	}
}
