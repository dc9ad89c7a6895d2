/// <summary>
/// Turns NPC commands from the game server into calls on the NPC manager or on single NPCs.
/// RegistGSCmdNPC binds each static On_GSCmd_ method to a numeric command id on a UEGSCmdHandler.
/// It creates each delegate only once and keeps it in a static field, so later registrations reuse
/// the same instance. Each handler casts the incoming UEGSCmd to its message type, finds the
/// manager through UEGlobal.GetNPCMan or one NPC by id, and forwards the message's fields. A
/// missing manager, and in some handlers a failed id check or a missing NPC, gives 1; every other
/// path returns 0.
/// </summary>
public class UEGSCmdNPC
{
	private static UEGSCmdHandler.GSCmdHandler npcInfoListHandler;

	private static UEGSCmdHandler.GSCmdHandler npcEnterSliceHandler;

	private static UEGSCmdHandler.GSCmdHandler npcEnterWorldHandler;

	private static UEGSCmdHandler.GSCmdHandler npcDiedHandler;

	private static UEGSCmdHandler.GSCmdHandler aggressiveNotifyHandler;

	private static UEGSCmdHandler.GSCmdHandler npcInfoChangeHandler;

	private static UEGSCmdHandler.GSCmdHandler npcInfoChange2Handler;

	private static UEGSCmdHandler.GSCmdHandler bossBreakNotifyHandler;

	private static UEGSCmdHandler.GSCmdHandler npcStrongFactorChangeHandler;

	private static UEGSCmdHandler.GSCmdHandler npcPlayerPortraitHandler;

	public UEGSCmdNPC()
	{
	}

	public static int On_GSCmd_NPC_INFO_LIST(UEGSCmd gsCmd)
	{
		// The as cast is not checked, so gsCmd must be a UEGSS2CNPCInfoList; any other type leaves
		// the variable null and the count read throws.
		UEGSS2CNPCInfoList uEGSS2CNPCInfoList = gsCmd as UEGSS2CNPCInfoList;
		UENPCMan nPCMan = UEGlobal.GetNPCMan();
		if (nPCMan == null)
		{
			return 1;
		}
		// count is widened through ulong and compared as long, and the loop reads infoList[0] to
		// infoList[count-1], so count must not exceed the array length. With count 3, NPCEnter
		// runs for indices 0, 1 and 2; with count 0 nothing runs and 0 is returned.
		for (int i = 0; (long)i < (long)((ulong)uEGSS2CNPCInfoList.count); i++)
		{
			InfoNPC item = uEGSS2CNPCInfoList.infoList[i];
			// Both flags are false, the same call the slice-entry handler makes, so list arrivals
			// and single arrivals take one path.
			nPCMan.NPCEnter(item, false, false);
		}
		return 0;
	}

	public static int On_GSCmd_NPC_ENTER_SLICE(UEGSCmd gsCmd)
	{
		UEGSS2CNPCEnterSlice uEGSS2CNPCEnterSlice = gsCmd as UEGSS2CNPCEnterSlice;
		UENPCMan nPCMan = UEGlobal.GetNPCMan();
		if (nPCMan == null)
		{
			return 1;
		}
		nPCMan.NPCEnter(uEGSS2CNPCEnterSlice.npcInfo, false, false);
		return 0;
	}

	public static int On_GSCmd_NPC_ENTER_WORLD(UEGSCmd gsCmd)
	{
		// This is a direct cast, unlike the as casts in the other handlers, so a wrong message
		// type throws InvalidCastException here.
		UEGSS2CNPCEnterWorld uEGSS2CNPCEnterWorld = (UEGSS2CNPCEnterWorld)gsCmd;
		UENPCMan nPCMan = UEGlobal.GetNPCMan();
		if (nPCMan == null)
		{
			return 1;
		}
		// The second NPCEnter flag is true only when stand_action is 0; any nonzero stand_action
		// enters the NPC exactly as slice entry does.
		if (uEGSS2CNPCEnterWorld.npcInfo.stand_action != 0)
		{
			nPCMan.NPCEnter(uEGSS2CNPCEnterWorld.npcInfo, false, false);
		}
		else
		{
			nPCMan.NPCEnter(uEGSS2CNPCEnterWorld.npcInfo, true, false);
		}
		return 0;
	}

	public static int On_GSCmd_NPC_DIED(UEGSCmd gsCmd)
	{
		UEGSS2CNPCDied uEGSS2CNPCDied = gsCmd as UEGSS2CNPCDied;
		// Ids outside the NPC range are refused with 1 before any lookup; a valid id whose NPC is
		// not found still returns 0.
		if (!UENetDef.IsNPCID(uEGSS2CNPCDied.idNPC))
		{
			return 1;
		}
		UENPC nPC = UEGlobal.GetNPC(uEGSS2CNPCDied.idNPC, 0, false);
		if (nPC != null)
		{
			nPC.Killed(uEGSS2CNPCDied.idKiller, uEGSS2CNPCDied.corpse_delay, uEGSS2CNPCDied.knockBack);
		}
		return 0;
	}

	public static int On_GSCmd_AGGGRESSIVE_NOTIFY(UEGSCmd gsCmd)
	{
		UEGSS2CAggressiveNotify uEGSS2CAggressiveNotify = gsCmd as UEGSS2CAggressiveNotify;
		UENPC nPC = UEGlobal.GetNPC(uEGSS2CAggressiveNotify.id, 0, false);
		if (nPC != null)
		{
			nPC.Aggreessive = uEGSS2CAggressiveNotify.isAggressive;
		}
		return 0;
	}

	public static int On_GSCmd_NPC_INFO_CHANGE(UEGSCmd gsCmd)
	{
		UEGSS2CNpcInfoChange uEGSS2CNpcInfoChange = gsCmd as UEGSS2CNpcInfoChange;
		UENPCMan nPCMan = UEGlobal.GetNPCMan();
		if (nPCMan == null)
		{
			return 1;
		}
		// The third flag set to true is the only difference from slice entry, so a full info
		// update goes through the same NPCEnter path.
		nPCMan.NPCEnter(uEGSS2CNpcInfoChange.npcInfo, false, true);
		return 0;
	}

	public static int On_GSCmd_NPC_INFO_CHANGE_2(UEGSCmd gsCmd)
	{
		UEGSS2CNpcInfoChange2 uEGSS2CNpcInfoChange2 = gsCmd as UEGSS2CNpcInfoChange2;
		// Unlike the other single-NPC handlers, a missing NPC returns 1 here rather than 0.
		UENPC nPC = UEGlobal.GetNPC(uEGSS2CNpcInfoChange2.npcInfo.nid, 0, false);
		if (nPC == null)
		{
			return 1;
		}
		nPC.OnNPCInfoChange(uEGSS2CNpcInfoChange2.npcInfo);
		return 0;
	}

	public static int On_GSCmd_BOSS_BREAK_NOTIFY(UEGSCmd gsCmd)
	{
		UEGSS2CBossBreakNotify uEGSS2CBossBreakNotify = gsCmd as UEGSS2CBossBreakNotify;
		UENPC nPC = UEGlobal.SeekOutNPC(uEGSS2CBossBreakNotify.bossId);
		if (nPC != null)
		{
			nPC.SetBossBreak(uEGSS2CBossBreakNotify);
		}
		return 0;
	}

	public static int On_GSCmd_NPC_STRONG_FACTOR_CHANGE(UEGSCmd gsCmd)
	{
		UEGSS2CNpcStrongFactorChange uEGSS2CNpcStrongFactorChange = gsCmd as UEGSS2CNpcStrongFactorChange;
		UENPC nPC = UEGlobal.GetNPC(uEGSS2CNpcStrongFactorChange.nid, 0, false);
		if (nPC != null)
		{
			// The destination strong factor is set first for every NPC found, and the same
			// strong_factor value then feeds the touch radius for monsters.
			nPC.SetDestStrongFactor(uEGSS2CNpcStrongFactorChange.strong_factor, uEGSS2CNpcStrongFactorChange.time_cnt);
			// Both IsMonsterNPC and the as cast with its null check must pass before
			// UpdateTouchRadius runs.
			if (nPC.IsMonsterNPC())
			{
				UENPCMonster npcMonster = nPC as UENPCMonster;
				if (npcMonster != null)
				{
					npcMonster.UpdateTouchRadius(uEGSS2CNpcStrongFactorChange.strong_factor);
				}
			}
		}
		return 0;
	}

	public static int On_GSCmd_NPC_PLAYER_PORTRAIT(UEGSCmd gsCmd)
	{
		UEGSS2CPlayerPortraitInfo uEGSS2CPlayerPortraitInfo = gsCmd as UEGSS2CPlayerPortraitInfo;
		UENPC nPC = UEGlobal.GetNPC(uEGSS2CPlayerPortraitInfo.npcid, 0, false);
		if (nPC != null)
		{
			nPC.SetPlayerShadowInfo(uEGSS2CPlayerPortraitInfo);
		}
		return 0;
	}

	public static void RegistGSCmdNPC(UEGSCmdHandler handler)
	{
		// A null handler registers nothing and leaves the cached delegates as they were.
		if (handler == null)
		{
			return;
		}
		// Each delegate is made on the first call only and kept in its static field, so repeated
		// registrations give RegisterCmdHandler the same delegate instance for each command id.
		if (UEGSCmdNPC.npcInfoListHandler == null)
		{
			UEGSCmdNPC.npcInfoListHandler = new UEGSCmdHandler.GSCmdHandler(UEGSCmdNPC.On_GSCmd_NPC_INFO_LIST);
		}
		handler.RegisterCmdHandler(4, UEGSCmdNPC.npcInfoListHandler);
		if (UEGSCmdNPC.npcEnterSliceHandler == null)
		{
			UEGSCmdNPC.npcEnterSliceHandler = new UEGSCmdHandler.GSCmdHandler(UEGSCmdNPC.On_GSCmd_NPC_ENTER_SLICE);
		}
		handler.RegisterCmdHandler(6, UEGSCmdNPC.npcEnterSliceHandler);
		if (UEGSCmdNPC.npcEnterWorldHandler == null)
		{
			UEGSCmdNPC.npcEnterWorldHandler = new UEGSCmdHandler.GSCmdHandler(UEGSCmdNPC.On_GSCmd_NPC_ENTER_WORLD);
		}
		handler.RegisterCmdHandler(11, UEGSCmdNPC.npcEnterWorldHandler);
		if (UEGSCmdNPC.npcDiedHandler == null)
		{
			UEGSCmdNPC.npcDiedHandler = new UEGSCmdHandler.GSCmdHandler(UEGSCmdNPC.On_GSCmd_NPC_DIED);
		}
		handler.RegisterCmdHandler(15, UEGSCmdNPC.npcDiedHandler);
		if (UEGSCmdNPC.aggressiveNotifyHandler == null)
		{
			UEGSCmdNPC.aggressiveNotifyHandler = new UEGSCmdHandler.GSCmdHandler(UEGSCmdNPC.On_GSCmd_AGGGRESSIVE_NOTIFY);
		}
		handler.RegisterCmdHandler(19, UEGSCmdNPC.aggressiveNotifyHandler);
		if (UEGSCmdNPC.npcInfoChangeHandler == null)
		{
			UEGSCmdNPC.npcInfoChangeHandler = new UEGSCmdHandler.GSCmdHandler(UEGSCmdNPC.On_GSCmd_NPC_INFO_CHANGE);
		}
		handler.RegisterCmdHandler(63, UEGSCmdNPC.npcInfoChangeHandler);
		if (UEGSCmdNPC.npcInfoChange2Handler == null)
		{
			UEGSCmdNPC.npcInfoChange2Handler = new UEGSCmdHandler.GSCmdHandler(UEGSCmdNPC.On_GSCmd_NPC_INFO_CHANGE_2);
		}
		handler.RegisterCmdHandler(64, UEGSCmdNPC.npcInfoChange2Handler);
		if (UEGSCmdNPC.bossBreakNotifyHandler == null)
		{
			UEGSCmdNPC.bossBreakNotifyHandler = new UEGSCmdHandler.GSCmdHandler(UEGSCmdNPC.On_GSCmd_BOSS_BREAK_NOTIFY);
		}
		handler.RegisterCmdHandler(203, UEGSCmdNPC.bossBreakNotifyHandler);
		if (UEGSCmdNPC.npcStrongFactorChangeHandler == null)
		{
			UEGSCmdNPC.npcStrongFactorChangeHandler = new UEGSCmdHandler.GSCmdHandler(UEGSCmdNPC.On_GSCmd_NPC_STRONG_FACTOR_CHANGE);
		}
		handler.RegisterCmdHandler(65, UEGSCmdNPC.npcStrongFactorChangeHandler);
		if (UEGSCmdNPC.npcPlayerPortraitHandler == null)
		{
			UEGSCmdNPC.npcPlayerPortraitHandler = new UEGSCmdHandler.GSCmdHandler(UEGSCmdNPC.On_GSCmd_NPC_PLAYER_PORTRAIT);
		}
		handler.RegisterCmdHandler(239, UEGSCmdNPC.npcPlayerPortraitHandler);
	}
}
