/*
 * Static handlers for team-platform matching, arena info and server-transfer replies. Each handler
 * casts the received Protocol to its concrete type and forwards it to a manager: the platform
 * manager chosen by platform_type, or a global one. It then refreshes any open dialog and returns
 * 0. RegisterPrtclPlatform binds the handlers to protocol type numbers on a ProtocolHandler, and
 * must run before these replies arrive for them to be dispatched.
 */
using LANRAREL;

public class UEPrtclTeamPlatform
{
	private static int On_Protocol_PlatformRegister_Re(Protocol protocol)
	{
		PlatformRegister_Re p = protocol as PlatformRegister_Re;
		// The lookup may give null for an unknown platform type, so each use below is guarded.
		UETeamPlatformBaseMan man = UETeamPlatformBaseMan.GetTeamPlatformManByType((UETeamPlatformBaseMan.PlatformType)p.platform_type);
		// A nonzero retcode goes to ReceiveError, and zero goes to RegisterRe.
		if (p.retcode != 0)
		{
			if (man != null)
				man.ReceiveError(p);
		}
		else
		{
			if (man != null)
				man.RegisterRe(p);
		}

		DlgActivityBattle m_activityBattle = UEGlobal.GetUIMan().GetDialog<DlgActivityBattle>();
		if (m_activityBattle != null)
			m_activityBattle.RefreshRegisterState();

		// For every retcode except 115, success included, the auto-match queue drops this tid and
		// moves on to the next entry; 115 leaves the queue untouched.
		if (p.retcode != 115)
		{
			UEDungeon dm = UEGlobal.GetDungeon();
			if (dm != null)
			{
				dm.ReduceAutoMathDungeon((uint)p.tid);
				//匹配下一项
				dm.AutoMatchDungeon();
			}
		}

		// Logged at error level on every reply, successful or not.
		BelraVex.UELogMan.LogError("teamplatformMsg Register_Re,platform ==" + p.platform_type + "p.retcode ==" + p.retcode + " p.tid=" + p.tid);

		return 0;
	}

	private static int On_Protocol_PlatformCancel_Re(Protocol protocol)
	{
		PlatformCancel_Re p = protocol as PlatformCancel_Re;
		UETeamPlatformBaseMan.PlatformType type = (UETeamPlatformBaseMan.PlatformType)p.platform_type;
		switch ((NET_ERROR)p.retcode)
		{
			// A team-disband cancel always shows the error notice.
			case NET_ERROR.ERR_PLATFORM_CANCEL_TEAM_DISBAND:
				UEGlobal.NotifyNetError((NET_ERROR)p.retcode);
				break;
			case NET_ERROR.ERR_PLATFORM_CANCEL_TIMEOUT:
			case NET_ERROR.ERR_PLATFORM_CANCEL_PLAYER:
				// Timeout and player cancels show the notice only when the host has no team; with
				// a team, nothing is shown here.
				UEHostPlayer host = UEGlobal.GetHostPlayer();
				if (host != null && host.Team == null)
					UEGlobal.NotifyNetError((NET_ERROR)p.retcode);
				break;
			default:
				break;
		}

		// The manager is told of the cancel whatever the retcode, after any notice.
		UETeamPlatformBaseMan man = UETeamPlatformBaseMan.GetTeamPlatformManByType(type);
		if (man != null)
			man.RegisterCancelRe(p);

		DlgActivityBattle m_activityBattle = UEGlobal.GetUIMan().GetDialog<DlgActivityBattle>();
		if (m_activityBattle != null)
			m_activityBattle.RefreshRegisterState();

		BelraVex.UELogMan.LogError("teamplatformMsg Cancel_Re,platform ==" + p.platform_type + "p.retcode ==" + p.retcode + " re.tid=" + p.tid);

		return 0;
	}

	/// <summary>
	/// 注册了副本 由平台召集玩家正式组队
	/// </summary>
	private static int On_Protocol_PlatformTeamInvite(Protocol protocol)
	{
		PlatformTeamInvite p = protocol as PlatformTeamInvite;
		UETeamPlatformBaseMan man = UETeamPlatformBaseMan.GetTeamPlatformManByType((UETeamPlatformBaseMan.PlatformType)p.platform_type);
		if (man != null)
			man.MatchOKRe(p);
		BelraVex.UELogMan.LogError("PlatformTeamInvite ,platform ==" + p.platform_type + "p.tid ==" + p.tid);

		return 0;
	}

	/// <summary>
	/// 组队确认成功收到
	/// </summary>
	private static int On_Protocol_PlatformTeamStatus(Protocol protocol)
	{
		PlatformTeamInviteStatusNotify p = protocol as PlatformTeamInviteStatusNotify;
		UETeamPlatformBaseMan man = UETeamPlatformBaseMan.GetTeamPlatformManByType((UETeamPlatformBaseMan.PlatformType)p.platform_type);
		if (man != null)
			man.MemberStatusRe(p);

		return 0;
	}



	private static int On_Protocol_PlatformRegisterInfo_Re(Protocol protocol)
	{
		PlatformRegisterInfo_Re p = protocol as PlatformRegisterInfo_Re;
		return 0;
	}


	private static int On_Protocol_PlatformInvite_RejectNotify(Protocol protocol)
	{
		PlatformTeamInviteRejectNotify p = protocol as PlatformTeamInviteRejectNotify;
		UETeamPlatformBaseMan man = UETeamPlatformBaseMan.GetTeamPlatformManByType((UETeamPlatformBaseMan.PlatformType)p.platform_type);
		if (man != null)
			man.MemberRejectRe(p);

		BelraVex.UELogMan.LogError("teamplatformMsg RejectNotify,platform ==" + p.platform_type);

		return 0;
	}


	private static int On_Protocol_ChangeCS_RE(Protocol protocol)
	{
		BelraVex.UELogMan.LogMsg("NET - protocol change cs 1");
		UEGame game = UEGlobal.GetGame();
		if (game != null)
		{
			BelraVex.UELogMan.LogMsg("NET - protocol change cs 2");
			ChangeCS_Re p = protocol as ChangeCS_Re;

			// Both the game and the player online type are set from the same flag.
			game.OnlineType = (UEGame.ONLINE_TYPE)p.flag;
			BelraVex.UELogMan.LogMsg("NET - protocol change cs 2,setOnlieType=" + game.OnlineType + " time=" + game.GetServGMTTime());
			game.PlayerOnlineType = (UEGame.ONLINE_TYPE)p.flag;

			// The transfer details are stored before any session restart, so the reconnect that
			// follows can read them.
			game.reconnectInfo.flag = p.flag;
			game.reconnectInfo.platform_type = p.platform_type;
			game.reconnectInfo.dst_cluster_id = p.dst_cluster_id;
			game.reconnectInfo.random = p.random;

			// A switch happens only when the target cluster id resolves to a known server. The
			// loading dialog opens and the game logs out in reconnect mode. The target info is
			// stored, then the game session is closed and reopened.
			UEServerInfo info = UEGlobal.GetServerListMan().GetServerInfoByClusterID(p.dst_cluster_id, true);
			if (info != null)
			{
				//change server
				UEGlobal.GetUIMan().OpenDialog<DlgLoading>(false);
				UEMainFrame.Get().LogoutGame(UEMainFrame.LOGOUT_TYPE.RECONNECT);
				game.reconnectInfo.changeServerInfo = info;
				UEMainFrame.Get().Game.GameSession.Close();
				UEMainFrame.Get().Game.GameSession.Open();
			}

			//防止用户收到transfer 回复之后开启 自动战斗 保证副本中一定是手动的
			UEHostPlayer host = UEGlobal.GetHostPlayer();
			// Runs whether or not a server switch took place.
			if (host != null)
				host.ResetSanctuary();
		}

		return 0;
	}


	//竞技场积分排名
	public static int On_Protocol_GETARENAINFO_RE(LANRAREL.Protocol protocol)
	{
		GetArenaInfo_Re p = protocol as GetArenaInfo_Re;
		UEArenaMan man = UEGlobal.GetArenaMan();
		if (man != null)
		{
			man.MyRank = p.arena_rank;
			man.SetArenaStatus(p.arena_status);

			man.TodayWinNum = p.arena_day_win;
			// Losses are derived from the totals, for example 10 total and 6 won give 4 failed;
			// the same is done for the week below.
			man.TodayFailNum = p.arena_day_total - p.arena_day_win;

			man.WeekWinNum = p.arena_week_win;
			man.WeekFailNum = p.arena_week_total - p.arena_week_win;

			man.ResetTimes = p.arena_reset_times;

			// The dialog is refreshed only if it is open, after all fields are set.
			DlgArena3V3 dialog = UEGlobal.GetUIMan().GetDialog<DlgArena3V3>();
			if (dialog != null)
				dialog.UpdateArenaInfo();
		}

		return 0;
	}

	/// <summary>
	/// 协议注册
	/// </summary>
	public static void RegisterPrtclPlatform(LANRAREL.ProtocolHandler handler)
	{
		if (handler == null)
			return;

		// Every handler here is registered with 2 except the transfer reply, which uses 3.
		handler.RegisterHandler(702, new LANRAREL.HandlerStub(On_Protocol_PlatformRegister_Re, 2));
		handler.RegisterHandler(706, new LANRAREL.HandlerStub(On_Protocol_PlatformCancel_Re, 2));
		handler.RegisterHandler(709, new LANRAREL.HandlerStub(On_Protocol_PlatformTeamInvite, 2));					  // important推送确认请求
		handler.RegisterHandler(711, new LANRAREL.HandlerStub(On_Protocol_PlatformTeamStatus, 2));
		handler.RegisterHandler(708, new LANRAREL.HandlerStub(On_Protocol_PlatformRegisterInfo_Re, 2));
		handler.RegisterHandler(712, new LANRAREL.HandlerStub(On_Protocol_PlatformInvite_RejectNotify, 2));											   //玩家拒绝邀请，同时注销
		handler.RegisterHandler(665, new LANRAREL.HandlerStub(On_Protocol_GETARENAINFO_RE, 2));
		// transfor
		handler.RegisterHandler(755, new LANRAREL.HandlerStub(On_Protocol_ChangeCS_RE, 3));
	}
}
