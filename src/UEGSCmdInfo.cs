/*
 * Static handlers that apply server game-state messages to client-side objects, plus
 * RegistGSCmdInfo, which binds each handler to its GS_SID on a UEGSCmdHandler. The messages cover
 * other players, NPCs, the host's stats, money, experience and the server stage. Each handler
 * downcasts the incoming UEGSCmd with `as` to its concrete message type, looks up shared objects
 * through UEGlobal and writes the message fields onto them. Three handlers bring another player
 * into view with one shared pattern: skip the host's own cid, register the player through
 * UEPlayerMan.ElsePlayerEnter, then ask the server for base info and equipment only if the
 * returned player lacks them. Handlers return 0, except HOST_EXP, which can return 2.
 */
using UnityEngine;
using System.Collections.Generic;
using LANRAREL;
using LANRAREL.Common;
			
public class UEGSCmdInfo {
	#region GS Cmd On
	/// <summary>
	/// Registers another player from a single info record and ignores the host's own cid. Base info
	/// and equipment are each requested with a one-element list only when the player object reports
	/// them not ready, so an already complete player triggers no requests.
	/// </summary>
	public static int On_GSCmd_PLAYER_INFO(UEGSCmd gsCmd) {
		UEGSS2CPlayerInfo info = gsCmd as UEGSS2CPlayerInfo;
		
		UEPlayerMan pm = UEGlobal.GetPlayerMan();
		// Without a player manager no player object can be created, so the message is dropped.
		if( pm == null ) {
			return 0;
		}
		
		// On get other player
		if( info.info.cid != UEGlobal.GetHostPlayerID() ) {
			UEElsePlayer p = pm.ElsePlayerEnter(info.info, false);	// prev is_player_in_world to false, for fix that the grid may be overloaded
			if( p != null ) {
				p.CampMask = info.info.faction;
				if( !p.BaseInfoReady ) {
					LongVector lv = new LongVector();
					lv.Add(p.CID);
					UEC2SDlv.GetPlayerBaseInfo(lv);
				}
				if(!p.EquipInfoReady) {
					List<long> req_equip_cids = new List<long>();
					req_equip_cids.Add(p.CID);
					UEC2SCmd.CmdGetElsePlayerEquip(req_equip_cids);
				}
				// A show_title of 0 or less leaves mTitleInfo as it was, so this handler never
				// clears a title that is already set.
				if(info.info.infoState.show_title > 0) {
					p.mTitleInfo = UETitleMan.Get().getTitleInfo(info.info.infoState.show_title);
				}
			}
		}
		return 0;
	}

	/// <summary>
	/// Batch variant: walks info.count records and gathers the cids that need base info or
	/// equipment into two lists, then sends at most one request of each kind. For example, three
	/// other players where two lack base info and none lack equipment give one GetPlayerBaseInfo
	/// call with two cids and no equipment call.
	/// </summary>
	public static int On_GSCmd_PLAYER_INFO_LIST(UEGSCmd gsCmd) {
		UEGSS2CPlayerInfoList info = gsCmd as UEGSS2CPlayerInfoList;

		// An empty list returns before the player manager is looked up.
		if( info.count == 0 ) {  return 0; }
		
		UEPlayerMan pm = UEGlobal.GetPlayerMan();
		if( pm == null ) {
			return 0;
		}
		
		List<long>				req_equip_cids = new List<long>();
		List<long>				req_base_info_cids = new List<long>();
		for( int i = 0; i < info.count; ++i ) {
			if( UEGlobal.GetHostPlayerID() == info.infoList[i].cid ) {	// host player will recive player info too. just skip for it
				continue;
			}
			UEElsePlayer p = pm.ElsePlayerEnter(info.infoList[i], false);
			if( p != null ) {
				p.CampMask = info.infoList[i].faction;
				if( !p.BaseInfoReady ) {
					req_base_info_cids.Add(info.infoList[i].cid);
				}
				if(!p.EquipInfoReady) {
					req_equip_cids.Add(info.infoList[i].cid);
				}
				if(info.infoList[i].infoState.show_title > 0){
					p.mTitleInfo = UETitleMan.Get().getTitleInfo(info.infoList[i].infoState.show_title);
				}

				// bindType 1 and 2 both start the pairing but swap the order of the two ids; any
				// other bindType starts none.
				if( info.infoList[i].infoState.bindType == 1 ){
					//info.cid主 info.Buddy副
					p.StartHug(p.CID, info.infoList[i].infoState.idBuddy);
				}
				if( info.infoList[i].infoState.bindType == 2 ){
					//info.cid副 info.Buddy主
					p.StartHug(info.infoList[i].infoState.idBuddy, p.CID);
				}
			}
		}
		
		// Requests go out after the loop, so each kind is sent once per message rather than once
		// per player.
		if( req_base_info_cids.Count > 0 ) {
			LongVector lv = new LongVector();
			lv.AddRange(req_base_info_cids);
			UEC2SDlv.GetPlayerBaseInfo(lv);
		}
		
		if(req_equip_cids.Count > 0) {
			UEC2SCmd.CmdGetElsePlayerEquip(req_equip_cids);
        }
		
		return 0;
	}
	
	/// <summary>
	/// The chat message, tip tween and red point fire only when the stage value differs from the
	/// stored one and online_change is positive. A repeated stage, or a change with online_change
	/// of 0, stores the value silently. The exp ratio is compared and stored independently of the
	/// stage.
	/// </summary>
	public static int On_GSCmd_SERVER_STAGE_CHANGE(UEGSCmd gsCmd) {
		UEGSS2CServerStageChange change = gsCmd as UEGSS2CServerStageChange;

		UEHostPlayer host =UEGlobal.GetHostPlayer();
		if(host != null){
			if (host.ServerStage != change.new_server_stage) {
				host.ServerStage = change.new_server_stage;
				
				if(change.online_change>0)
				{
					UEGlobal.AddChatMessage(UEGlobal.GetString("SERVER_LEVEL_UPDATE"),
                                        UENetDef.ChatChannel.WORLD, -1, null, 0);
					UEGlobal.GetTipTweenMan().AddTween(UETipTweenMan.TipTweenType.ServerLevelChange, new object[]{});
					UEGlobal.GetRedPointMan().ShowNewRedPoint(UERedPointMan.RedPointNewType.ServerLevel);
				}
			}
			if (host.ServerExpRatio != change.exp_enhance_ratio) {
			 	host.ServerExpRatio = change.exp_enhance_ratio;
			} 
		}
		
		// Runs even when no host player exists, so a shown main dialog re-checks its exp speed-up
		// after every stage message.
		DlgMain dlgMain = UEGlobal.GetUIMan().GetDialog<DlgMain>();
		if (dlgMain != null && dlgMain.IsShow()){
			dlgMain.CheckExpSpeedUp();
		}
		return 0;
	}
	
	/// <summary>
	/// Handles the full host snapshot in three steps: the overtime check, then host initialisation,
	/// then the reconnect bookkeeping.
	/// </summary>
	public static int On_GSCmd_SELF_INFO(UEGSCmd gsCmd) {
		// 检查是否出现了协议异常：收到S2C协议，如果服务器还在等待C2S，客户端重置重登等待
		UEGlobal.GetSession().DoOvertimeCheck(false, 0, 0);

		UEGSS2CSelfInfo info = gsCmd as UEGSS2CSelfInfo;
					
		UEHostPlayer host_player = UEGlobal.GetHostPlayer();
		if( host_player != null ) {
			host_player.Init(info);
		}

		DlgMain dlgMain = UEGlobal.GetUIMan().GetDialog<DlgMain>();
		if (dlgMain != null && dlgMain.IsShow()){
			dlgMain.CheckExpSpeedUp();
		}
		//for game reconnect
		UEGlobal.GetGame().reconnectInfo.roleId = info.cid;
		// The role id is saved for reconnection and the retry counter is set to 0 whenever a self
		// snapshot arrives, even if no host player object exists.
		UEGlobal.GetSession().ReconnectTimes = 0;
		return 0;
	}
	
	/// <summary>
	/// Same flow as the PLAYER_INFO handler, except that ElsePlayerEnter receives true.
	/// </summary>
	public static int On_GSCmd_PLAYER_ENTER_WORLD(UEGSCmd gsCmd) {
		UEGSS2CPlayerEnterWorld info = gsCmd as UEGSS2CPlayerEnterWorld;

		UEPlayerMan pm = UEGlobal.GetPlayerMan();
		if( pm == null ) {
			return 0;
		}
		
		if( info.playerInfo.cid != UEGlobal.GetHostPlayerID() ) {
			UEElsePlayer p = pm.ElsePlayerEnter(info.playerInfo, true);
			if( p != null ) {
				p.CampMask = info.playerInfo.faction;
				if( !p.BaseInfoReady ) {
					LongVector lv = new LongVector();
					lv.Add(p.CID);
					UEC2SDlv.GetPlayerBaseInfo(lv);
				}
				if(!p.EquipInfoReady) {
					List<long> req_equip_cids = new List<long>();
					req_equip_cids.Add(p.CID);
					UEC2SCmd.CmdGetElsePlayerEquip(req_equip_cids);
				}
				if(info.playerInfo.infoState.show_title > 0) {
					p.mTitleInfo = UETitleMan.Get().getTitleInfo(info.playerInfo.infoState.show_title);
				}
			}
		}
		
		return 0;
	}
	
	/// <summary>
	/// Applies a stat update to a player the client already knows; an unknown idPlayer is ignored
	/// and no player is created.
	/// </summary>
	public static int On_GSCmd_PLAYER_INFO_0(UEGSCmd gsCmd) {
		UEGSS2CPlayerInfo0 info = gsCmd as UEGSS2CPlayerInfo0;

		UEElsePlayer p = UEGlobal.GetElsePlayer(info.idPlayer);
		if( p != null ) {
			p.Level = info.sLevel;
			p.CurHP = info.hp;
			p.MaxHP = info.maxHp;
			p.CurMP = info.mp;
			p.MaxMP = info.maxMp;
			// Rage fields are skipped only when the player is already in rage state and the
			// message also reports rage. For example, local true and incoming true leaves rage
			// untouched, while local true and incoming false overwrites max, current and state,
			// setting the state to false.
			if(!p.IsInRageState || !info.rage_state) { // 必须数值顺序为state -> max_value -> value
				p.MaxRage = info.max_rage;
				p.CurRage = info.rage;
				p.IsInRageState = info.rage_state;
			}
			p.SetSelTarget(info.target);
		}
		return 0;
	}

	public static int On_GSCmd_NPC_INFO_0(UEGSCmd gsCmd)
	{
		UEGSS2CNPCInfo0 info = gsCmd as UEGSS2CNPCInfo0;
		// An NPC the client cannot find is ignored.
		UENPC npc = UEGlobal.SeekOutNPC(info.idNPC);
		if (npc != null)
		{
			npc.SetNPCInfo0(info);
		}
		return 0;
	}
	
	/// <summary>
	/// Host counterpart of the player stat update. Nothing is written unless ExtProp exists,
	/// because xp is stored there.
	/// </summary>
	public static int On_GSCmd_SELF_INFO_0(UEGSCmd gsCmd) {
		UEGSS2CSelfInfo0 info = gsCmd as UEGSS2CSelfInfo0;
		UEHostPlayer host_player = UEGlobal.GetHostPlayer();
		DlgMainSkill dlgMainSkill = UEGlobal.GetUIMan().GetDialog<DlgMainSkill>();
		if( host_player != null ) {
			if(host_player.ExtProp != null) {
				host_player.Level = info.level;
				host_player.CurHP = info.hp;
				host_player.MaxHP = info.maxHp;
				host_player.CurMP = info.mp;
				host_player.MaxMP = info.maxMp;
				if(!host_player.IsInRageState || !info.rage_state) { // 必须数值顺序为state -> max_value -> value
					host_player.MaxRage = info.max_rage;
					host_player.CurRage = info.rage;
					host_player.IsInRageState = info.rage_state;
				}
				host_player.ExtProp.curXP = info.xp;
				host_player.ExtProp.maxXP = info.maxXp;
				
				// The previous fighting flag is kept so that the counters below change only on a
				// transition, not on every update.
				bool last_fight = host_player.Fighting;
				host_player.Fighting = (info.fight != 0);

                if (last_fight != host_player.Fighting) {
                    // Entering combat pauses the prepare counter and calls EnterPrepareFighting.
                    // Leaving combat resets the out-of-fighting counter and unpauses it.
                    if (host_player.Fighting) {
                        host_player.CntOutOfFighting.Reset(false);
                        host_player.CntPrepareFighting.pause = true;
                        host_player.EnterPrepareFighting();
                    }
                    else {
                        host_player.CntOutOfFighting.Reset(false);
                        host_player.CntOutOfFighting.pause = false;
                    }
                }

				UEFightPowerMan tMan = UEGlobal.GetFightPowerMan();
				if (tMan != null)					
				{
					// Runs on every self update whenever ExtProp exists, not only when the
					// fighting state changes.
					tMan.SetCoolDownFightPower();
				}
			}
		}

		return 0;
	}

	/// <summary>
	/// Same handling as the PLAYER_INFO handler, including ElsePlayerEnter with false.
	/// </summary>
	public static int On_GSCmd_PLAYER_ENTER_SLICE(UEGSCmd gsCmd) {
		UEGSS2CPlayerEnterSlice info = gsCmd as UEGSS2CPlayerEnterSlice;

		UEPlayerMan pm = UEGlobal.GetPlayerMan();
		if( pm == null ) {
			return 0;
		}
		
		if( info.info.cid != UEGlobal.GetHostPlayerID() ) {
			UEElsePlayer p = pm.ElsePlayerEnter(info.info, false);
			if( p != null ) {
				p.CampMask = info.info.faction;
				if( !p.BaseInfoReady ) {
					LongVector lv = new LongVector();
					lv.Add(p.CID);
					UEC2SDlv.GetPlayerBaseInfo(lv);
				}
				if(!p.EquipInfoReady) {
					List<long> req_equip_cids = new List<long>();
					req_equip_cids.Add(p.CID);
					UEC2SCmd.CmdGetElsePlayerEquip(req_equip_cids);
				}
				if( info.info.infoState.show_title > 0) {
					p.mTitleInfo = UETitleMan.Get().getTitleInfo(info.info.infoState.show_title);
				}
			}
		}
		
		return 0;
	}

	public static int On_GSCmd_HOST_MONEY(UEGSCmd gsCmd) {
		UEGSS2CGetHostMoney info = gsCmd as UEGSS2CGetHostMoney;
		
		UEHostTreasure ht = UEGlobal.GetHostTreasure();
		if( ht != null ) {
			// Amount and capacity are overwritten together from the message.
			ht.Money = info.amount;
			ht.MoneyCapacity = info.capacity;
		}
		
		return 0;
	}

	public static int On_GSCmd_HOST_EXP(UEGSCmd gsCmd) {
		UEGSS2CHostExp info = gsCmd as UEGSS2CHostExp;

		UEHostPlayer   hp   = UEGlobal.GetHostPlayer();

		UEHostTask     task = UEGlobal.GetHostTaskMan();
		// While the task manager reports that it cannot refresh the task UI, the handler returns 2
		// before writing anything, so this message's exp values are not stored by this call.
		if (task != null && !task.canRefreshTaskUI)
		{
			return 2;
		}

		if(hp != null ) {
			if(hp.ExtProp != null) {
				hp.ExtProp.exp = info.exp;
				hp.StoreExp = info.storeExp;
			}
		}

		// The exp display refreshes only when the main menu dialog exists and is shown.
		DlgMainMenu dlgMenu = UEGlobal.GetUIMan().GetDialog<DlgMainMenu> ();
		if(dlgMenu != null && dlgMenu.IsShow())
			dlgMenu.DisplayExp ();
		
		return 0;
	}
		
	#endregion

	/// <summary>
	/// Binds each GS_SID to its handler above; a null handler registers nothing.
	/// </summary>
	public static void RegistGSCmdInfo (UEGSCmdHandler handler) {
		if( null == handler ) { return; }
		
		handler.RegisterCmdHandler(LANRAREL.GS_SID.PLAYER_INFO,	                On_GSCmd_PLAYER_INFO);
		handler.RegisterCmdHandler(LANRAREL.GS_SID.PLAYER_INFO_LIST,			On_GSCmd_PLAYER_INFO_LIST);
		handler.RegisterCmdHandler(LANRAREL.GS_SID.SELF_INFO, 					On_GSCmd_SELF_INFO);
		handler.RegisterCmdHandler(LANRAREL.GS_SID.PLAYER_ENTER_SLICE, 			On_GSCmd_PLAYER_ENTER_SLICE);
		handler.RegisterCmdHandler(LANRAREL.GS_SID.PLAYER_ENTER_WORLD, 			On_GSCmd_PLAYER_ENTER_WORLD);
		handler.RegisterCmdHandler(LANRAREL.GS_SID.PLAYER_INFO_0,	 			On_GSCmd_PLAYER_INFO_0);
		handler.RegisterCmdHandler(LANRAREL.GS_SID.NPC_INFO_0,                  On_GSCmd_NPC_INFO_0);
		handler.RegisterCmdHandler(LANRAREL.GS_SID.SELF_INFO_0,                 On_GSCmd_SELF_INFO_0);
		handler.RegisterCmdHandler(LANRAREL.GS_SID.HOST_MONEY, 					On_GSCmd_HOST_MONEY);
		handler.RegisterCmdHandler(LANRAREL.GS_SID.HOST_EXP,					On_GSCmd_HOST_EXP);
		handler.RegisterCmdHandler(LANRAREL.GS_SID.SERVER_STAGE_CHANGE, On_GSCmd_SERVER_STAGE_CHANGE);

	}
}
