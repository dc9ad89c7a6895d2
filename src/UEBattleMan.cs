/*
 * Runs battlefield registration on top of the shared team-platform manager for two configs, the
 * regular battle and the festival battle. A config id resolves through the data manager to a
 * BATTLE_FIELD_CONFIG, and that config's instance_id is the value that reply and cancel tids are
 * compared against to pick the dialog to refresh. Records stay in the base list and are found by
 * instance id. Registration is for players not in a team, and a cancel is refused once a match has
 * formed.
 */
using UnityEngine;
using LANRAREL;

// 战场管理器
public class UEBattleMan : UETeamPlatformBaseMan
{
    public enum BATTLE_FACTION
    {
        ATTACK	= 0,
        DEFENCE	= 1,
    };

    public const uint BATTLE_INSTANCEID	= 6779;	
    public const uint BATTLE_ID = 6899;	
    public const uint FESTIVAL_BATTLE_ID = 9105;	


    // 选中的梯队
    public int selected_batch = -1;

    // 我的阵营 ATTACK 进攻, DEFENCE 防守
    public int MyFaction = 0;
    /// <summary>
    /// These personal and faction totals are plain public fields with no logic in this class.
    /// </summary>
    public int Score = 0;						// 个人战功
    public int Mine_num = 0;					// 挖矿量
    public int Kill_player_num = 0;				// 杀玩家数
    public int Kill_npc_num = 0;				// 杀怪数
    public int Death_num = 0;					// 死亡数

    public int AttackerScore			=0; // 进攻者阵营总分
    public int AttackerKillPlayerNum	=0; // 进攻者阵营杀敌总数
    public int DefencerScore			=0; // 防守者阵营总分
    public int DefencerKillPlayerNum	=0; // 防守者阵营杀敌总数


    public UEBattleMan() : base(PlatformType.BATTLE_INSTANCE) { }

    // 获得战场DYNAMIC_INSTANCE_CONFIG
    public DYNAMIC_INSTANCE_CONFIG GetBattleInstanceConfig(uint configId)
    {
        DATA_TYPE datatype;
        // Resolves the config id to an instance id first. A missing battle config gives 0, and
        // that 0 is then looked up.
        return UEGlobal.GetDataMan().GetData(GetInstanceId(configId), ID_SPACE.ID_SPACE_CONFIG, out datatype) as DYNAMIC_INSTANCE_CONFIG;
    }

    // 获得战场BATTLE_FIELD_CONFIG
    public BATTLE_FIELD_CONFIG GetBattleFieldConfig(uint configId)
    {
        DATA_TYPE datatype;
        // The as cast gives null when the entry is missing or has another type.
        return UEGlobal.GetDataMan().GetData(configId, ID_SPACE.ID_SPACE_CONFIG, out datatype) as BATTLE_FIELD_CONFIG;
    }

    // 获得副本ID
    public uint GetInstanceId(uint configId)
    {
        // Returns 0 when no battle config exists for the id.
        BATTLE_FIELD_CONFIG battle_config = GetBattleFieldConfig(configId);
        if (battle_config != null)
        {
            return (uint)battle_config.instance_id;
        }
        return 0;
    }

    // 匹配请求的回应
    public override void RegisterRe(PlatformRegister_Re p)
    {
        // The base handler builds the record, which is then looked up by tid and marked as a
        // battle. The dialog to refresh is chosen by comparing the tid with each config's instance
        // id, and any other tid refreshes nothing.
        base.RegisterRe(p);

        // 设置战场类型
        RegisterInfo instanceInfo = GetRegisterInfo((uint)p.tid);

        instanceInfo.type = ClientPlatformType.Battle_INSTANCE;
        if (p.tid == GetInstanceId(BATTLE_ID))
        {
            // 调整界面
            DlgBattle dlg = UEGlobal.GetUIMan().GetDialog<DlgBattle>();
            if (dlg != null)
            {
                dlg.RefreshRegisterState();
            }
        }
        else if(p.tid == GetInstanceId(FESTIVAL_BATTLE_ID)){
			// 调整界面
			DlgActivityFestivalBattle dlg = UEGlobal.GetUIMan().GetDialog<DlgActivityFestivalBattle>();
			// 调整界面
			if (dlg != null)
			{
				dlg.RefreshRegisterState();
			}
		}
    }



    public override void ReceiveError(LANRAREL.PlatformRegister_Re p)
    {
        base.ReceiveError(p);
        // Unlike the arena, there are no fail-max or ticket cases, so those codes reach the
        // generic notice in default.
        switch (p.retcode)
        {
            case (int)LANRAREL.NET_ERROR.ERR_PLATFORM_TEAM_ALREADY_FAIL_MAX:
                {
                    // 队伍报名, 玩家已经输了3场 拒绝报名
                    string name = UEGlobal.GetPlayerName(p.err_role, false);
                    UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("ARENA_MEMBER_FAILED"), name), DlgTipMan.MessageType.ERROR);

                } break;
            case (int)LANRAREL.NET_ERROR.ERR_PLATFORM_TEAM_ROLE_OFFLINE:
                {
                    // 队伍报名, 玩家已经离线
                    string name = UEGlobal.GetPlayerName(p.err_role, false);
                    UEGlobal.ShowNotify(name + UEGlobal.GetString("ROLE_NOT_IN_LINE"), DlgTipMan.MessageType.ERROR);

                } break;
            case (int)LANRAREL.NET_ERROR.ERR_PLATFORM_SYS_TIME:
                UEGlobal.NotifyNetError((NET_ERROR)p.retcode, false);
                break;

            default:
                UEGlobal.NotifyNetError((NET_ERROR)p.retcode, false);
                break;
        }
    }

    // 获取战场匹配状态
    public TeamPlatform_STATE GetBattleState(uint instanceId)
    {
        // Skips null entries and returns the first record whose instance id matches, or UnRegister
        // when none does.
        for (int i = 0; i < RegisterInfoList.Count; i++)
        {
            // 多个活动时, 匹配时报名了其他活动(该情况应该不会有)
            if (RegisterInfoList[i] != null && RegisterInfoList[i].instanceId == instanceId)
            {
                return RegisterInfoList[i].state;
            }
        }

        return TeamPlatform_STATE.UnRegister;
    }

    // 匹配前的确认
    public override bool CheckCanRegister(uint instanceId)
    {
        // The function switch is checked only for the regular battle, so the festival battle skips
        // it.
        if (instanceId == GetInstanceId(BATTLE_ID))
        {
            bool bopen = UEFunctionSwtich.Get().CheckFuncSwitch(UEFunctionSwtich.FUNC_TYPE.FUNC_BATTLE);
            if (!bopen)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("BATTLE_SWITCH_CLOSE"), DlgTipMan.MessageType.ERROR); 
                return false;
            }
        }
        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
        // Any team blocks registration, so only a player outside a team can register.
        if (hostPlayer != null && hostPlayer.Team != null)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("BATTLE_TEAM_REGISTE_ERRO"), DlgTipMan.MessageType.ERROR);
            return false;
        }

        UEDungeon dungeon = UEGlobal.GetDungeon();
        // Unlike the arena, a missing dungeon refuses registration.
        if (dungeon == null || DungeonResult.SUCCESS != dungeon.CheckRegister(instanceId, true, true))
        {
            return false;
        }

        return true;
    }

    public void CallbackVital(DlgMsgBox.MB_BUTTON btn, object info1 = null, object info2 = null, object info3 = null)
    {
        // Only the OK button opens the strength point dialog. Other buttons and the info arguments
        // are ignored.
        if (btn == DlgMsgBox.MB_BUTTON.OK)
        {
            UEGlobal.GetUIMan().OpenDialog<DlgStrengthPoint>(false);
        }
    }

    // 主角队伍取消
    protected override void DungeonCancel(uint tid, bool isRegist)
    {
        base.DungeonCancel(tid, isRegist);
		// Uses the same tid dispatch as RegisterRe. The team-waiting dialog is refreshed whichever
		// battle was cancelled.
		if(tid == GetInstanceId(BATTLE_ID)){
			// 调整界面
			DlgBattle dlg = UEGlobal.GetUIMan().GetDialog<DlgBattle>();
			// 调整界面
			if (dlg != null)
			{
				dlg.RefreshRegisterState();
			}
		}
		else if(tid == GetInstanceId(FESTIVAL_BATTLE_ID)){
			// 调整界面
			DlgActivityFestivalBattle dlg = UEGlobal.GetUIMan().GetDialog<DlgActivityFestivalBattle>();
			// 调整界面
			if (dlg != null)
			{
				dlg.RefreshRegisterState();
			}
		}

        DlgTeamWaiting waitDlg = UEGlobal.GetUIMan().GetDialog<DlgTeamWaiting>();
        if (waitDlg != null)
        {
            waitDlg.UpdateTeamInfo();
        }
    }

    // 取消报名的回应
    public override void RegisterCancelRe(PlatformCancel_Re re)
    {
        // A zero tid is replaced with the first record's instance id before the base handler runs.
        if (re.tid == 0 && RegisterInfoList.Count > 0)
        {
            re.tid = (int)RegisterInfoList[0].instanceId;
        }
        base.RegisterCancelRe(re);
    }
    public override void DoRegisterCancel(uint InstanceInfo)
    {
        // MatchOk, Ready and AllReady refuse with a notice, and Start returns silently. Any other
        // state, UnRegister included, goes on to the base cancel.
        TeamPlatform_STATE state = GetBattleState(InstanceInfo);
        if (state == TeamPlatform_STATE.MatchOk ||
            state == TeamPlatform_STATE.Ready  ||
            state == TeamPlatform_STATE.AllReady)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("TEAM_MATCH_CANCEL_ERRO"), DlgTipMan.MessageType.ERROR);
            return;
        }
        if (state == TeamPlatform_STATE.Start)
        {
            return;
        }
        base.DoRegisterCancel(InstanceInfo);
    }
}
