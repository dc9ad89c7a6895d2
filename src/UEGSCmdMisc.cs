/*
 * Handles general game-server commands. World status sets up UEDungeon for the new world type,
 * then rebuilds the main UI and the watermarks. Error codes become notices. Server time goes to
 * UEGame. Dynamic regions of the current map instance are set valid or invalid. The player binding
 * flow runs invite, reply box, reply notice, start and stop. There are also camera look-at,
 * transport completion and the scene PK mask. In the binding flow, accepting sends
 * CmdBindPlayerInviteRe, and a later start message marks both mover and follower. A stop message
 * ends the binding on both sides. RegistGSCmdMisc binds each protocol id, and the static fields
 * cache the delegates.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

public class UEGSCmdMisc  {
	
	private static DlgMsgBox.DelegateMsgBox mHandlerPlayerInvite;

	/// <summary>
	/// Each handler field holds the delegate created on the first RegistGSCmdMisc call and reused
	/// afterwards.
	/// </summary>
	private static UEGSCmdHandler.GSCmdHandler s_pWorldStatusHandler;
	private static UEGSCmdHandler.GSCmdHandler s_pErrorMessageHandler;
	private static UEGSCmdHandler.GSCmdHandler s_pDynRgnInfoHandler;
	
	private static UEGSCmdHandler.GSCmdHandler s_pDynRgnChgInfoHandler;
	
	private static UEGSCmdHandler.GSCmdHandler s_pServerTimeStampHandler;
	private static UEGSCmdHandler.GSCmdHandler s_pPlayerBindInviteHandler;
	private static UEGSCmdHandler.GSCmdHandler s_pPlayerBindInviteHandlerRe;
	private static UEGSCmdHandler.GSCmdHandler s_pPlayerBindStartHandler;
	private static UEGSCmdHandler.GSCmdHandler s_pPlayerBindStopHandler;
	private static UEGSCmdHandler.GSCmdHandler s_pCameraCtrlStartHandler;
	private static UEGSCmdHandler.GSCmdHandler s_pTransportReHandler;
	private static UEGSCmdHandler.GSCmdHandler s_pSceneMaskInfoHandler;
	private static UEGSCmdHandler.GSCmdHandler s_pPlayerCompetitionInfoHandler;

	/////////////

	public static int On_GSCmd_WORLD_STATUS(UEGSCmd gsCmd)
	{
		UEGSS2CWorldStatus pCmd = gsCmd as UEGSS2CWorldStatus;

		byte wt = pCmd.worldType;
		// World types 4 to 10 share one branch. A type not listed here, such as 0 or 11, skips the
		// dungeon update, but the UI and watermarks below are still rebuilt.
		switch(wt)
		{
		case 16:  //WT_DUNGEON | WT_NON_PLAYER
			UEDungeon pDungeon16 = UEGlobal.GetDungeon();
			if (pDungeon16 != null)
			{
				// Type 16 is the only case that passes true as the last argument, with all four
				// parameters zero.
				pDungeon16.OnEnterDungeon(0, 0, 0, 0, true);
			}
			break;
		case 1:  //WT_NON_PLAYER
			UEDungeon pDungeon = UEGlobal.GetDungeon();
			if (pDungeon != null)
			{
				pDungeon.OnEnterDungeon(0, 0, 0, 0,false);
			}
			break;
		case 2:  //WT_DUNGEON
			UEDungeon pEntry = UEGlobal.GetDungeon();
			if( pEntry != null )
			{
				// The dungeon type is read after OnEnterDungeon has run for this world.
				pEntry.OnEnterDungeon(pCmd.param1, pCmd.param2, pCmd.param3, pCmd.param4,false);
			}

			// check pack room outside newbie, league and pvp dungeons
			if (pEntry != null
			    && pEntry.GetDungeonType() != UEDungeon.DUNGEON_TYPE.NEWBIE 
			    && pEntry.GetDungeonType() != UEDungeon.DUNGEON_TYPE.LEAGUE
			    && pEntry.GetDungeonType()!=UEDungeon.DUNGEON_TYPE.PVP
			    && UEGlobal.GetHostPackSet() != null)
			{
				UEGlobal.GetHostPackSet().CheckPackRoom(1,1,1,true);
			}
			break;
		case 3: //WT_PVP
			UEDungeon pDungeonPvp = UEGlobal.GetDungeon();
			if (pDungeonPvp != null)
			{
				// PVP passes only param1; the other three parameters are zero.
				pDungeonPvp.OnEnterDungeon(pCmd.param1,0, 0, 0,false); 
			}
			break;
		case 4:  //WT_CITY
		case 5:  //WT_GROUPDUNGEON
		case 6:  //WT_NON_INS
		case 7:  //WT_GROUPDUNGEON_NON_INS
        case 8:  //WT_INSTANCING_WORLD
        case 9:  //WT_WORLD_BOSS_ROOM
        case 10: //WT_CROSSS_SERVER_CITY
			 UEDungeon pDungeonGD = UEGlobal.GetDungeon();
			if (pDungeonGD != null)
			{
				// These world types forward all four parameters unchanged, the same as type 2 but
				// without the pack check.
				pDungeonGD.OnEnterDungeon(pCmd.param1, pCmd.param2, pCmd.param3, pCmd.param4,false);
			}
			break;
		}
		// while switch world status then need to show all ui
		UEMainFrame.Get().CreateMainUI();

		// create watermark
		UEWaterMark.CreateWaterMarkFlex("Water Mark");
		// The watermarks are created on every world status command, whatever the world type.
		UEWaterMark.CreateWaterMarkFixed();
		UEWaterMark.CreateWaterMarkShare();

		return 0;
	}

	public static int On_GSCmd_ERROR_MESSAGE(UEGSCmd gsCmd)
	{
		UEGSS2CErrorMessage pCmd = gsCmd as UEGSS2CErrorMessage;
		
		// The message code is cast to GS_ERROR. A fatal error is also logged, and every code is
		// shown through NotifyGSError with an OK box.
		LANRAREL.GS_ERROR eID = (LANRAREL.GS_ERROR)pCmd.message;
		if (eID == LANRAREL.GS_ERROR.ERR_FATAL_ERR)
		{
			BelraVex.UELogMan.LogError("ERR_FATAL_ERR", BelraVex.LoggerFile.LF_DEFAULT);
		}
		UEGlobal.NotifyGSError(eID,pCmd.arrParam, false, DlgMsgBox.MB_STYLE.OK);

		return 0;
	}

	public static int On_GSCmd_SERVER_TIMESTAMP(UEGSCmd gsCmd)
	{
		UEGSS2CServerTimeStamp pCmd = gsCmd as UEGSS2CServerTimeStamp;
		UEGame pGame = UEGlobal.GetGame();
		if (pGame != null)
		{
			// All five time values are passed together, so each timestamp message replaces the
			// whole set in UEGame.
			pGame.SetServerTime(pCmd.time, pCmd.timezone_bias, pCmd.shutdown_time, pCmd.open_timestamp, pCmd.merage_timestamp);
		}
		return 0;
	}

	public static int On_GSCmd_DYN_REGION_INFO(UEGSCmd gsCmd)
	{
		UEGSS2CDynRegionInfo pCmd = gsCmd as UEGSS2CDynRegionInfo;
		UEWorld pMap = UEGlobal.GetCurWorld();
		// The command is applied only when its mapid matches the current world's InstanceID;
		// commands for any other instance are dropped.
		if(pMap != null && pMap.InstanceID == pCmd.mapid)
		{
			pMap.ResetDynRegionInfo();
			// The reset runs first, then only the first valid_count ids of valid_regions are
			// marked valid.
			for(int i = 0; i < pCmd.valid_count; ++ i)
			{
				pMap.SetDynRegionValid(pCmd.valid_regions[i], true);
			}
		}
		return 0;
	}

	public static int On_GSCmd_DYN_REGION_CHG_INFO(UEGSCmd gsCmd)
	{
		UEGSS2CDynRegionChgInfo pCmd = gsCmd as UEGSS2CDynRegionChgInfo;
		UEWorld pMap = UEGlobal.GetCurWorld();
		if(pMap != null && pMap.InstanceID == pCmd.mapid)
		{
			// A change message applies one valid flag to the first count ids in regions. Regions
			// not listed are left as they are.
			for(int i = 0; i < pCmd.count; ++ i)
			{
				pMap.SetDynRegionValid(pCmd.regions[i], pCmd.valid);
			}
		}
		return 0;
	}

	public static int On_GSCmd_PLAYER_BIND_INVITE(UEGSCmd gsCmd)
	{
		UEGSS2CPlayerBindInvite BindInvite = gsCmd as UEGSS2CPlayerBindInvite;

		// The inviter id that PopupMsgBox passes as info1 is unboxed here as long, so it must be
		// boxed as a long.
		DlgMsgBox.DelegateMsgBox mHandler =  
			new DlgMsgBox.DelegateMsgBox
			(
				delegate(DlgMsgBox.MB_BUTTON whichBtn, object info1, object info2, object info3)
				{

					// On OK, the accept reply is sent only if the inviter can be found and is not
					// transparent. Otherwise a notice is shown and no reply is sent. Any other
					// button sends a refusal.
					if(whichBtn == DlgMsgBox.MB_BUTTON.OK)
					{
						// Don't call functions on UEHostPlayer, it won't check target validation.
						UEPlayer pTarget = UEGlobal.GetPlayer((long)info1,0, false);
						if (pTarget == null)
						{
							UEGlobal.ShowNotify( UEGlobal.GetString("HUG_CANNOT_TARGET_NOT_FIND"), DlgTipMan.MessageType.ERROR, false);
						}
						else if(pTarget.IsTransparent())
						{
							UEGlobal.ShowNotify( UEGlobal.GetString("HUG_CANNOT_TARGET_TRANS"), DlgTipMan.MessageType.ERROR, false);
						}
						else
							UEC2SCmd.CmdBindPlayerInviteRe((long)info1, true);
					}
					else
					{
						UEC2SCmd.CmdBindPlayerInviteRe((long)info1, false);
					}

				}
			);

		// For a blacklisted inviter no box is shown, so no reply of either kind is sent.
		if (!UEGlobal.IsInBlackList(BindInvite.inviter))
		{
			string szMessage = string.Format(UEGlobal.GetString("HUG_INVITE"), UEGlobal.GetPlayerName(BindInvite.inviter, true));
			UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.YES_NO, szMessage, string.Empty, mHandler, BindInvite.inviter, null, null, false);
		}

		return 0;
	}

	public static int On_GSCmd_PLAYER_BIND_INVITE_RE(UEGSCmd gsCmd)
	{
		UEGSS2CPlayerBindInviteRe BindInviteRe = gsCmd as UEGSS2CPlayerBindInviteRe;

		// A nonzero param shows the refusal notice naming the invitee; zero shows nothing.
		if (BindInviteRe.param != 0)
		{
			string szMessage = string.Format(UEGlobal.GetString("HUG_INVITE_REFUSED"), UEGlobal.GetPlayerName(BindInviteRe.invitee, true));
			UEGlobal.ShowNotify(szMessage, DlgTipMan.MessageType.ERROR, false);
		}

		return 0;
	}

	public static int On_GSCmd_PLAYER_BIND_START(UEGSCmd gsCmd)
	{
		UEGSS2CPlayerBindStart BindStart = gsCmd as UEGSS2CPlayerBindStart;

		// Mover and follower are looked up separately and each receives the same id pair. A player
		// who cannot be found is skipped.
		UEPlayer Mover = UEGlobal.GetPlayer(BindStart.mover, 0 , false);
		if (Mover != null)
		{
			Mover.StartHug(BindStart.mover, BindStart.follower);
		}

		UEPlayer Follower = UEGlobal.GetPlayer(BindStart.follower, 0, false);
		if (Follower != null)
		{
			Follower.StartHug(BindStart.mover, BindStart.follower);
		}

		return 0;
	}

	public static int On_GSCmd_PLAYER_BIND_STOP(UEGSCmd gsCmd)
	{
		UEGSS2CPlayerBindStop BindStop = gsCmd as UEGSS2CPlayerBindStop;

		UEPlayer Player = UEGlobal.GetPlayer(BindStop.who, 0, false);
		if (Player != null)
		{
			// The partner is found through BindBuddyID before Player.StopHug runs. If the named
			// player cannot be found, neither side is stopped.
			UEPlayer Another = UEGlobal.GetPlayer(Player.BindBuddyID, 0, false);
			if (Another != null)
			{
				Another.StopHug();
			}

			Player.StopHug();
		}

		return 0;
	}

	public static int On_GSCmd_CAMERA_CTRL_START(UEGSCmd gsCmd)
	{
		UEGSS2CCameraCtrlStart param = gsCmd as UEGSS2CCameraCtrlStart;

		UEWorld world = UEGlobal.GetCurWorld();
		if(world != null)
		{
            // The target id is cast to uint, and an empty string is passed as the third argument.
            world.CameraLookAt((uint)param.targetid, param.pos, string.Empty, param.durationsec);
		}
		return 0;
	}

	public static int On_GSCmd_TRANSPORT_RE(UEGSCmd gsCmd)
    {
		UEGSS2CTransport_RE param = gsCmd as UEGSS2CTransport_RE;
		
		UEHostPlayer host = UEGlobal.GetHostPlayer();
        if( host != null )
        {
			// Clears the host's transporting flag when the server replies to a transport.
			host.SetTransporting(false);
        }
        return 0;
    }
	private static int On_GSCmd_SCENE_PK_MASK(UEGSCmd gsCmd)
    {
		UEGSS2CScenePKMask scenePkMask =  gsCmd as UEGSS2CScenePKMask;
		if(UEGlobal.GetSceneInfoMan() != null)
		{
			// The whole mask message goes to the scene info manager, if one exists.
			UEGlobal.GetSceneInfoMan().InitSceneInfo(scenePkMask);
		}
		return 0;
    }

	private static int On_GSCmd_PLAYER_COMPETITION_INFO(UEGSCmd gsCmd)
	{
		UEGSS2CPlayerCompetitionInfo info = gsCmd as UEGSS2CPlayerCompetitionInfo;

		return 0;
	}

	/// <summary>
	/// Does nothing for a null handler. Otherwise it registers all thirteen protocol ids, creating
	/// each delegate only on the first call.
	/// </summary>
	public static void RegistGSCmdMisc(UEGSCmdHandler handler)
	{
		if ( handler == null )
			return;

		handler.RegisterCmdHandler((int)LANRAREL.PROTOCOL_MISCDATASEND.WORLD_STATUS,
		                           s_pWorldStatusHandler != null ? s_pWorldStatusHandler : s_pWorldStatusHandler = new UEGSCmdHandler.GSCmdHandler(On_GSCmd_WORLD_STATUS));
		handler.RegisterCmdHandler((int)LANRAREL.PROTOCOL_MISCDATASEND.ERROR_MESSAGE,
		                           s_pErrorMessageHandler != null ? s_pErrorMessageHandler : s_pErrorMessageHandler = new UEGSCmdHandler.GSCmdHandler(On_GSCmd_ERROR_MESSAGE));
		handler.RegisterCmdHandler((int)LANRAREL.PROTOCOL_MISCDATASEND.GS_TIMESTAMP,
		                           s_pServerTimeStampHandler != null ? s_pServerTimeStampHandler : s_pServerTimeStampHandler = new UEGSCmdHandler.GSCmdHandler(On_GSCmd_SERVER_TIMESTAMP));
		handler.RegisterCmdHandler((int)LANRAREL.PROTOCOL_MISCDATASEND.DYN_REGION_INFO,
		                           s_pDynRgnInfoHandler != null ? s_pDynRgnInfoHandler : s_pDynRgnInfoHandler = new UEGSCmdHandler.GSCmdHandler(On_GSCmd_DYN_REGION_INFO));
		handler.RegisterCmdHandler((int)LANRAREL.PROTOCOL_MISCDATASEND.DYN_REGION_CHG_INFO,
		                           s_pDynRgnChgInfoHandler != null ? s_pDynRgnChgInfoHandler : s_pDynRgnChgInfoHandler = new UEGSCmdHandler.GSCmdHandler(On_GSCmd_DYN_REGION_CHG_INFO));
		handler.RegisterCmdHandler((int)LANRAREL.PROTOCOL_MISCDATASEND.PLAYER_BIND_INVITE,
		                           s_pPlayerBindInviteHandler != null ? s_pPlayerBindInviteHandler : s_pPlayerBindInviteHandler = new UEGSCmdHandler.GSCmdHandler(On_GSCmd_PLAYER_BIND_INVITE));
		handler.RegisterCmdHandler((int)LANRAREL.PROTOCOL_MISCDATASEND.PLAYER_BIND_INVITE_RE,
		                           s_pPlayerBindInviteHandlerRe != null ? s_pPlayerBindInviteHandlerRe : s_pPlayerBindInviteHandlerRe = new UEGSCmdHandler.GSCmdHandler(On_GSCmd_PLAYER_BIND_INVITE_RE));
		handler.RegisterCmdHandler((int)LANRAREL.PROTOCOL_MISCDATASEND.PLAYER_BIND_START,
		                           s_pPlayerBindStartHandler != null ? s_pPlayerBindStartHandler : s_pPlayerBindStartHandler = new UEGSCmdHandler.GSCmdHandler(On_GSCmd_PLAYER_BIND_START));
		handler.RegisterCmdHandler((int)LANRAREL.PROTOCOL_MISCDATASEND.PLAYER_BIND_STOP,
		                           s_pPlayerBindStopHandler != null ? s_pPlayerBindStopHandler : s_pPlayerBindStopHandler = new UEGSCmdHandler.GSCmdHandler(On_GSCmd_PLAYER_BIND_STOP));
		handler.RegisterCmdHandler((int)LANRAREL.PROTOCOL_MISCDATASEND.CAMERA_CTRL_START,
		                           s_pCameraCtrlStartHandler != null ? s_pCameraCtrlStartHandler : s_pCameraCtrlStartHandler = new UEGSCmdHandler.GSCmdHandler(On_GSCmd_CAMERA_CTRL_START));
        handler.RegisterCmdHandler((int)LANRAREL.PROTOCOL_MISCDATASEND.TRANSPORT_RE,
		                           s_pTransportReHandler != null ? s_pTransportReHandler : s_pTransportReHandler = new UEGSCmdHandler.GSCmdHandler(On_GSCmd_TRANSPORT_RE));

        handler.RegisterCmdHandler((int)LANRAREL.PROTOCOL_MISCDATASEND.SCENE_PK_MASK,
		                           s_pSceneMaskInfoHandler != null ? s_pSceneMaskInfoHandler : s_pSceneMaskInfoHandler = new UEGSCmdHandler.GSCmdHandler(On_GSCmd_SCENE_PK_MASK));

		handler.RegisterCmdHandler((int)LANRAREL.PROTOCOL_MISCDATASEND.GAMEDATASEND_PLAYER_COMPETITION_INFO,
		                           s_pPlayerCompetitionInfoHandler != null ? s_pPlayerCompetitionInfoHandler : s_pPlayerCompetitionInfoHandler = new UEGSCmdHandler.GSCmdHandler(On_GSCmd_PLAYER_COMPETITION_INFO));


	}
}
