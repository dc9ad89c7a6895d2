/*
 * Routes the game server's league-activity commands to the client managers and dialogs that show
 * them. The commands cover the free war, the dinner, the boss, the kill ranking, the altar
 * sacrifice and activity experience. RegistGSCmdLeagueActivity binds each protocol id to one
 * private static handler. When a command arrives, the handler casts it to its concrete message
 * type and passes its fields to UELeagueActivityMan, UESacrificeMan, UEChaorsWarMan, the host
 * player or an open dialog. The only state kept here is the set of cached handler delegates.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

public class UEGSCmdLeagueActivity  {

	/// <summary>
	/// Each of these fields holds the delegate built the first time RegistGSCmdLeagueActivity runs,
	/// so later registrations pass the same delegate instance for the same protocol id.
	/// </summary>
	private static UEGSCmdHandler.GSCmdHandler freeStatusHandler;
    private static UEGSCmdHandler.GSCmdHandler freeResultHandler;
	private static UEGSCmdHandler.GSCmdHandler taskExpHandler;
	private static UEGSCmdHandler.GSCmdHandler freeSelfHandler;
	private static UEGSCmdHandler.GSCmdHandler dinnerStatusHandler;
	private static UEGSCmdHandler.GSCmdHandler leagerRankHandler;  // 屠魔榜
	private static UEGSCmdHandler.GSCmdHandler bossStatusHandler;
	private static UEGSCmdHandler.GSCmdHandler bossResultHandler;
	private static UEGSCmdHandler.GSCmdHandler sacrificeDataHandler;
	private static UEGSCmdHandler.GSCmdHandler sacrificeReHandler;
    

	/////////////////////////////

	private static int On_GSCmd_LEAGUE_FREE_WAR_INFO(UEGSCmd gsCmd)
	{
		// The war, dinner and boss info handlers share one manager entry point and differ only in
		// the LeagueActivityType they pass. If no manager exists, the command is dropped.
		if (UEGlobal.GetLeagueActivityMan() != null)
			UEGlobal.GetLeagueActivityMan().On_GSCmd_LEAGUE_ACTIVITY_INFO(UELeagueActivityMan.LeagueActivityType.War, gsCmd);
		return 0;
	}

    private static int On_GSCmd_LEAGUE_FREE_WAR_RESULT(UEGSCmd gsCmd)
    {
		UEGSS2CLeagueFreeWarResult result = gsCmd as UEGSS2CLeagueFreeWarResult;
		// The manager is told the war ended before the result dialog opens, so this still happens
		// when OpenDialog returns null.
		if (UEGlobal.GetLeagueActivityMan() != null)
			UEGlobal.GetLeagueActivityMan().OnLeagueActivityEnd(UELeagueActivityMan.LeagueActivityType.War);
		// Unlike the ranking handler, which only reaches a dialog that GetDialog already returns,
		// this calls OpenDialog to get the result dialog.
		DlgLeagueWarResult dlg = UEGlobal.GetUIMan().OpenDialog<DlgLeagueWarResult>(false);
		if (dlg != null)
		{
			dlg.SetResult(result);
		}
		return 0;
    }
	private static int On_GSCmd_LEAGUE_ACTIVITY_EXP(UEGSCmd gsCmd)
	{
		UEGSS2CLEAGUE_ACTIVITY_EXP  info = gsCmd as UEGSS2CLEAGUE_ACTIVITY_EXP;
		
		if(UEGlobal.GetLeagueActivityMan()!=null)
		{
			// The raw type from the message is cast straight to LeagueActivityType, so a value
			// with no named member still reaches the manager as that number.
			UEGlobal.GetLeagueActivityMan().OnReceiveTaskExp(info.exp,(UELeagueActivityMan.LeagueActivityType)info.type);
		}
		return 0;
	}

	private static int On_GSCmd_FREEWAR_SELF(UEGSCmd gsCmd)
	{
		UEGSS2CLEAGUE_FREEWAR_SELF  info = gsCmd as UEGSS2CLEAGUE_FREEWAR_SELF;
		
		// The self score is ignored unless both the manager and its war object exist.
		if(UEGlobal.GetLeagueActivityMan()!=null && UEGlobal.GetLeagueActivityMan().GetLeagueWar() != null)
		{
			UEGlobal.GetLeagueActivityMan().GetLeagueWar().SetSelfScore(info);
		}
		return 0;
	}

	private static int On_GSCmd_LEAGUE_DINNER_INFO(UEGSCmd gsCmd)
	{
		if (UEGlobal.GetLeagueActivityMan() != null)
			UEGlobal.GetLeagueActivityMan().On_GSCmd_LEAGUE_ACTIVITY_INFO(UELeagueActivityMan.LeagueActivityType.Dinner, gsCmd);
		return 0;
	}

	private static int On_GSCmd_League_Killer_Top_List(UEGSCmd gsCmd)
	{
		UEGSS2CLeagueKillerTopList info =  gsCmd as UEGSS2CLeagueKillerTopList;
		// The ranking goes only into the dialog GetDialog returns. When that is null, this code
		// keeps the data nowhere.
		DlgLeagueRank leagueRank = UEGlobal.GetUIMan().GetDialog<DlgLeagueRank>() as DlgLeagueRank;
		if(leagueRank != null)
		{
			leagueRank.RefreshInfo(info);
		}
		return 0;
	}
	private static int On_GSCmd_LEAGUE_BOSS_ACTIVITY_INFO(UEGSCmd gsCmd)
    {
		if (UEGlobal.GetLeagueActivityMan() != null)
			UEGlobal.GetLeagueActivityMan().On_GSCmd_LEAGUE_ACTIVITY_INFO(UELeagueActivityMan.LeagueActivityType.Boss, gsCmd);
		return 0;
	}
	/// <summary>
	/// Registered for the boss result protocol; it reads nothing from the command and changes no
	/// state.
	/// </summary>
	private static int On_GSCmd_LEAGUE_BOSS_ACTIVITY_RESULT(UEGSCmd gsCmd)
    {
		return 0;
    }
	private static int On_GSCmd_SACRIFICE_DATA(UEGSCmd gsCmd)
	{
		// Applies the data in a fixed order: chaos-war common awards, the host's help timestamp,
		// the sacrifice manager's refresh time and altars, and then the two sacrifice dialogs. The
		// dialogs are refreshed after the manager is updated, so anything they read from the
		// manager is already current.
		UEGSS2CSacrifiteData info = gsCmd as UEGSS2CSacrifiteData;

		// 更新战场信息
		UEChaorsWarMan cwarman;
		if(UEGlobal.GetChaorsWarMan() != null)
		{
			cwarman = UEGlobal.GetChaorsWarMan();
			if(cwarman != null)
			{
				// Makes one SetTodayCommonAward call per ChaosWarInfo entry, keyed by ChaosWarTid.
				// An empty array changes nothing.
				for(int i = 0; i < info.ChaosWarInfo.Length; i++)
				{
					cwarman.SetTodayCommonAward(info.ChaosWarInfo[i].ChaosWarTid, info.ChaosWarInfo[i].CommonItemNum);
				}
			}
			
			// The award dialog label is refreshed only inside the chaos-war-manager branch, so it
			// stays stale when that manager is absent.
			DlgChaosBattleAward dlg = UEGlobal.GetUIMan().GetDialog<DlgChaosBattleAward>();
			if(dlg!=null)
			{
				dlg.setMainRemainLabel();
			}
		}

		// 更新主角协助时间戳
		UEHostPlayer theHost = UEGlobal.GetHostPlayer();
		if(theHost != null)
		{
			// The host player may be absent; then the help time is not stored.
			theHost.HelpSacrificeTime = info.HelpTime;
		}

		// 更新祭坛数据
		if(UEGlobal.GetSacrificeMan() != null)
		{
			UEGlobal.GetSacrificeMan().mRefreshTime = info.Refresh_timestamp;
			UEGlobal.GetSacrificeMan().AltarInfo = info.Infos ;
		}

		// 更新祭坛主界面
		DlgLeagueSacrifice dlgSacrifice = UEGlobal.GetUIMan().GetDialog<DlgLeagueSacrifice>();
		if (dlgSacrifice != null)
		{
			dlgSacrifice.RefreshInfo();
		}

		// 更新祭坛协助界面
		DlgLeagueSacrificeAssist dlgAssit = UEGlobal.GetUIMan().GetDialog<DlgLeagueSacrificeAssist>();
		if (dlgAssit != null)
		{
			dlgAssit.RefreshHelpTime();
		}

		return 0;
	}

	/// <summary>
	/// A helper_id of 0 marks the player's own completion and yields Complete_Selt. Any other id
	/// yields Complete_Other, and the notice names the helper when a name can be found.
	/// </summary>
	private static int On_GSCmd_SACRIFICE_RE(UEGSCmd gsCmd)
	{
		UEGSS2CSacrifiteRe info = gsCmd as UEGSS2CSacrifiteRe;
		// 是否是自己
		UESacrificeMan.SacrificeState  state;
		if(info.helper_id == 0)	// 自己完成献祭
		{
			UEGlobal.ShowNotify( UEGlobal.GetString("SACRIFICE_RE_OK"), DlgTipMan.MessageType.ERROR, false);
			state = UESacrificeMan.SacrificeState.Complete_Selt;
		}
		else // 帮会成员协助完成
		{
			string helperName = UEGlobal.GetPlayerName(info.helper_id, false);
			// When no name is found for the helper id, a generic league notice without a name is
			// shown.
			if( string.IsNullOrEmpty( helperName ) )
			{
				UEGlobal.ShowNotify( UEGlobal.GetString("SACRIFICE_RE_LEAGUE_OK"), DlgTipMan.MessageType.ERROR, false);
			}
			else
			{
				UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("SACRIFICE_RE_OTHER_OK"), helperName),DlgTipMan.MessageType.ERROR, false);
			}
			state = UESacrificeMan.SacrificeState.Complete_Other;
		}

		UESacrificeMan theSacrificeMan = UEGlobal.GetSacrificeMan();

		// update sacrifice data
		if(theSacrificeMan != null && info.altar_id >= 0 && info.altar_id < theSacrificeMan.AltarInfo.Length)
		{
			// The enum state is stored as a byte in status, and helper records who completed the
			// altar (0 for the player).
			theSacrificeMan.AltarInfo[info.altar_id].status = (byte)state;
			theSacrificeMan.AltarInfo[info.altar_id].helper = info.helper_id;
		}

		// update ui
		DlgLeagueSacrifice dlgSacrifice = UEGlobal.GetUIMan().GetDialog<DlgLeagueSacrifice>();
		if (dlgSacrifice != null)
		{
			// The dialog is told even when the altar id failed the bounds check above, because
			// this call is outside that check.
			dlgSacrifice.CompleteAltar(info.altar_id,info.helper_id,state);
		}
		return 0;
	}



	/// <summary>
	/// Does nothing when handler is null. Otherwise it registers all ten protocol ids, creating
	/// each delegate only on the first call.
	/// </summary>
	public static void RegistGSCmdLeagueActivity(UEGSCmdHandler handler)
	{
		if ( handler == null )
			return;

		// 帮派活动 -- 自由争霸开始
		handler.RegisterCmdHandler((int)LANRAREL.PROTOCOL_GAMEDATASEND.GAMEDATASEND_LEAGUE_ACTIVITY_INVITE, 
		                           freeStatusHandler != null ? freeStatusHandler : freeStatusHandler = new UEGSCmdHandler.GSCmdHandler(On_GSCmd_LEAGUE_FREE_WAR_INFO));
        // 帮派活动 -- 帮派活动成功通知
        handler.RegisterCmdHandler((int)LANRAREL.PROTOCOL_GAMEDATASEND.LEGUE_FREE_WAR_RESULT,
                                       freeResultHandler != null ? freeResultHandler : freeResultHandler = new UEGSCmdHandler.GSCmdHandler(On_GSCmd_LEAGUE_FREE_WAR_RESULT));

		// 新手活动获得活跃点
		handler.RegisterCmdHandler((int)LANRAREL.PROTOCOL_GAMEDATASEND.LEGUE_ACTIVITY_EXP,
		                           taskExpHandler != null ? taskExpHandler : taskExpHandler = new UEGSCmdHandler.GSCmdHandler(On_GSCmd_LEAGUE_ACTIVITY_EXP));

		// 帮派活动 -- 自由争霸自己当前得分信息
		handler.RegisterCmdHandler((int)LANRAREL.PROTOCOL_GAMEDATASEND.LEGUE_FREEWAR_SELF,
		                           freeSelfHandler != null ? freeSelfHandler : freeSelfHandler = new UEGSCmdHandler.GSCmdHandler(On_GSCmd_FREEWAR_SELF));

		// 帮派活动 -- 帮派晚宴开始
		handler.RegisterCmdHandler((int)LANRAREL.PROTOCOL_GAMEDATASEND.GAMEDATASEND_LEAGUE_DINNER_INFO, 
		                           dinnerStatusHandler != null ? dinnerStatusHandler : dinnerStatusHandler = new UEGSCmdHandler.GSCmdHandler(On_GSCmd_LEAGUE_DINNER_INFO));
		// 帮贡活动 -- 屠魔榜

		handler.RegisterCmdHandler((int)LANRAREL.PROTOCOL_GAMEDATASEND.KILLER_LEAGUE_TOP_LIST, 
		                           leagerRankHandler != null ? leagerRankHandler : leagerRankHandler = new UEGSCmdHandler.GSCmdHandler(On_GSCmd_League_Killer_Top_List));

		// 帮派活动 -- 世界BOSS开始
		handler.RegisterCmdHandler((int)LANRAREL.PROTOCOL_GAMEDATASEND.LEGUE_BOSS_INFO, 
		                           bossStatusHandler != null ? bossStatusHandler : bossStatusHandler = new UEGSCmdHandler.GSCmdHandler(On_GSCmd_LEAGUE_BOSS_ACTIVITY_INFO));
		handler.RegisterCmdHandler((int)LANRAREL.PROTOCOL_GAMEDATASEND.LEAGUE_BOSS_ACTIVITY_RESULT,
		                           bossResultHandler != null ? bossResultHandler : bossResultHandler = new UEGSCmdHandler.GSCmdHandler(On_GSCmd_LEAGUE_BOSS_ACTIVITY_RESULT));

		// 帮派活动 -- 宝珠祭坛
		handler.RegisterCmdHandler((int)LANRAREL.PROTOCOL_GAMEDATASEND.GAMEDATASEND_SACRIFICE_DATA, 
		                           sacrificeDataHandler != null ? sacrificeDataHandler : sacrificeDataHandler = new UEGSCmdHandler.GSCmdHandler(On_GSCmd_SACRIFICE_DATA));

		// 帮派活动 -- 宝珠祭坛完成提示
		handler.RegisterCmdHandler((int)LANRAREL.PROTOCOL_GAMEDATASEND.GAMEDATASEND_SACRIFICE_RE, 
		                           sacrificeReHandler != null ? sacrificeReHandler : sacrificeReHandler = new UEGSCmdHandler.GSCmdHandler(On_GSCmd_SACRIFICE_RE));
	}
	
}
