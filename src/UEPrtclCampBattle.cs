/*
 * Handles the server's camp replies: the camp overview, the host's camp details and PVE award
 * states, joining a camp, and role rankings. RegisterPrtclMarry binds each reply id with logic
 * state 2, so ProtocolHandler.Process runs these handlers only outside the login and reconnect
 * states. Each reply updates the camp battle manager or the host player's camp, then whichever
 * camp dialog is open. Each handler returns 0.
 */
using UnityEngine;
using LANRAREL;

public class UEPrtclCampBattle {
	#region Protocol_Re_Handler

	private static int On_Protocol_GetAllCampInfoRe( LANRAREL.Protocol protocol )
	{
        LANRAREL.GetAllCampInfo_Re re=protocol as LANRAREL.GetAllCampInfo_Re;
        DlgJoinTheCamp joinCamp = UEGlobal.GetUIMan().GetDialog<DlgJoinTheCamp>();
        if (joinCamp != null)
        {
            // Needs both camp entries: with fewer, the dialog is left unchanged, and entries past
            // the second are ignored.
            if (re.camp_boom_infos.Count >= 2)
            {
                LANRAREL.Rpcdata.CampBoomInfo firstInfo = re.camp_boom_infos[0] as LANRAREL.Rpcdata.CampBoomInfo;
                LANRAREL.Rpcdata.CampBoomInfo secondInfo = re.camp_boom_infos[1] as LANRAREL.Rpcdata.CampBoomInfo;
                joinCamp.ShowContent();
                joinCamp.SetBoomInfo(firstInfo, secondInfo);
            }
        }

        return (0);
	}

	private static int On_Protocol_GetCampInfoRe( LANRAREL.Protocol protocol )
	{
        LANRAREL.GetCampInfo_Re re=protocol as LANRAREL.GetCampInfo_Re;



        UECampBattleMan campBattleMan = UEGlobal.GetCampBattleMan();
        if (campBattleMan != null)
        {
			
            // A level is NOT_REACH unless its index is below both reward_level and the count of
            // rewards_state. It is then CAN_GET, or GETTEN when its state is 1. For example,
            // reward_level 2 with states [1, 0, 0] over 4 levels gives GETTEN, CAN_GET, NOT_REACH,
            // NOT_REACH.
            for (int i = 0; i < campBattleMan.GetPVEAwardLvCount(); i++)
            {
                UECampBattleMan.CAMP_PVE_AWARD_STATE nState = UECampBattleMan.CAMP_PVE_AWARD_STATE.NOT_REACH;
                if (i < re.Camp_rewards.reward_level && i < re.Camp_rewards.rewards_state.Count)
                {
                    nState = UECampBattleMan.CAMP_PVE_AWARD_STATE.CAN_GET;
                    LANRAREL.Rpcdata.CampRewardState awardState = re.Camp_rewards.rewards_state[i] as LANRAREL.Rpcdata.CampRewardState;
                    if (awardState.reward_state == 1)
                    {
                        nState = UECampBattleMan.CAMP_PVE_AWARD_STATE.GETTEN;
                    }
                }
                // The loop still computes each state when Pve_Award_State is null, but stores
                // nothing.
                if (campBattleMan.Pve_Award_State != null)
                {
                    campBattleMan.Pve_Award_State[i] = nState;
                }
            }
        }
		
		DlgTheCamp dlgCamp = UEGlobal.GetUIMan().GetDialog<DlgTheCamp>();
		if (dlgCamp != null) {
        	// The content is shown even when fewer than two scores arrive; the award states and
        	// end week are then still set.
        	dlgCamp.ShowContent();
        	if (re.camp_scores != null && re.camp_scores.Count >= 2) {
        		LANRAREL.Rpcdata.CampScore score1 = re.camp_scores[0] as LANRAREL.Rpcdata.CampScore;
        		LANRAREL.Rpcdata.CampScore score2 = re.camp_scores[1] as LANRAREL.Rpcdata.CampScore;
        		dlgCamp.SetCampScore(score1.camp_score, score2.camp_score);
        		dlgCamp.SetWood(score1.wood_score, score2.wood_score);
        		dlgCamp.SetMineral(score1.mine_score, score2.mine_score);
        		dlgCamp.SetFruit(score1.fruit_score, score2.fruit_score);
        	}
			
			dlgCamp.SetPVEAwardState(re.Camp_rewards);
		
			dlgCamp.SetGetCampInfoTime(re.end_week);
		}

        return (0);
	}

	private static int On_Protocol_JoinCampRe(LANRAREL.Protocol protocol)
	{
		LANRAREL.JoinCamp_Re re=protocol as LANRAREL.JoinCamp_Re;

		if (re.retcode != 0) {
			UEGlobal.ShowNotify(UEGlobal.GetNetErrorMsg((LANRAREL.NET_ERROR)re.retcode), DlgTipMan.MessageType.ERROR);
			return (0);
		}

		// The camp_id of the first score entry is taken as the camp the host has just joined.
		LANRAREL.Rpcdata.CampScore camp_score = re.camp_scores[0] as LANRAREL.Rpcdata.CampScore;

		// 设置阵营变了
		UECampBattleMan.CAMP_ENUM nCampID = (UECampBattleMan.CAMP_ENUM)camp_score.camp_id;
		// The host's camp is set before the join dialog closes and the camp dialog opens.
		UECampBattleMan.SetHostCamp(UEGlobal.GetHostPlayer(), nCampID);

		// 关闭加入阵营界面
		UEGlobal.GetUIMan().CloseDialog<DlgJoinTheCamp>();
		
		// 跳转界面
        UEGlobal.GetUIMan().OpenDialog<DlgTheCamp>(false);

		return (0);
	}

	private static int On_Protocol_GetCampRoleRankRe( LANRAREL.Protocol protocol )
	{
		LANRAREL.GetCampRoleRank_Re re=protocol as LANRAREL.GetCampRoleRank_Re;
		DlgCampInfo dlgInfo = UEGlobal.GetUIMan().GetDialog<DlgCampInfo>();
		if (dlgInfo != null)
		{
			// The whole reply is passed to the info dialog, and only while that dialog is open.
			dlgInfo.SetRoleRank(re);
		}
		return 0;
	}
    #endregion

    /// <summary>
    /// Every id uses logic state 2, the same as the auction module.
    /// </summary>
    public static void RegisterPrtclMarry(ProtocolHandler handler)
    {
		if (handler == null)
			return;

        handler.RegisterHandler(1108,
            new HandlerStub(On_Protocol_GetAllCampInfoRe, 2));
        handler.RegisterHandler(1101,
			new HandlerStub( On_Protocol_GetCampInfoRe, 2) );
        handler.RegisterHandler(1104,
			new HandlerStub( On_Protocol_JoinCampRe, 2) );
        handler.RegisterHandler(1116,
			new HandlerStub( On_Protocol_GetCampRoleRankRe, 2) );
    }
}
