/*
 * Client-side handling of team dungeon queue registration, built on the platform base class with
 * the TEAM_INSTANCE platform type. Request methods (DoRegister, DoRegisterCancel) check that the
 * host may act before handing off to the base class. Most server-response overrides call the base
 * handler and then refresh whichever dungeon, activity, random-dungeon, waiting or match dialogs
 * are open. State comes from the base RegisterInfoList and MatchOkInfo, plus pR, which holds the
 * last failed register response. ReceiveError turns a failure code into notices, team chat lines
 * and message boxes, whose callbacks open the strength dialog or request a dungeon reset.
 */
using System.Collections.Generic;
using LANRAREL;
using LANRAREL.Rpcdata;
using UnityEngine;

public class UETeamDungeonMan : UETeamPlatformBaseMan
{
	public UETeamDungeonMan() : base(UETeamPlatformBaseMan.PlatformType.TEAM_INSTANCE)
	{
	}

	/// <summary>
	/// The bool and object parameters are not read. The match dialog opens only while the global
	/// team dungeon manager holds a MatchOkInfo; otherwise the host gets a match-fail notice.
	/// </summary>
	public void TeamMatch(bool b, object obj)
	{
		if (null != UEGlobal.GetTeamDungeonMan() && null != UEGlobal.GetTeamDungeonMan().MatchOkInfo)
		{
			UEGlobal.GetUIMan().OpenDialog<DlgTeamMatch>(false);
		}
		else
		{
			UEGlobal.ShowNotify(UEGlobal.GetString("TEAM_MATCH_FAIL"), DlgTipMan.MessageType.ERROR, false);
		}
	}

	public override void RegisterRe(LANRAREL.PlatformRegister_Re p)
	{
		// Before the base records the new registration, every existing entry whose RandomType
		// differs from p.random_register is cancelled through this.DungeonCancel, which also
		// refreshes the dialogs. For example, a fixed-dungeon entry with RandomType 0 is dropped
		// when a response with random_register 1 arrives.
		for ( int i = 0; i < base.RegisterInfoList.Count; i++)
		{
			if (base.RegisterInfoList[i].RandomType != p.random_register)
			{
				this.DungeonCancel(base.RegisterInfoList[i].instanceId, false);
			}
		}
		base.RegisterRe(p);
		// The entry is looked up after base.RegisterRe, so it reflects what the base handler
		// stored for p.tid.
		UETeamPlatformBaseMan.RegisterInfo registerInfo = base.GetRegisterInfo((uint)p.tid);
		bool flag = false;
		// An activity whose dungeonTeamID equals p.tid wins: the entry becomes ACTIVITY_INSTANCE
		// and the loop stops at the first match. Without such a match, RandomType 1 gives
		// RANDOM_INSTANCE and any other value gives TEAM_INSTANCE.
		Dictionary<int, UIDataBase> dataDic = UEGlobal.GetUIDataMan().GetDataDic(UIDataType.ActivityInfo, 0);
		if (null != dataDic)
		{
			foreach (KeyValuePair<int, UIDataBase> keyValuePair in dataDic)
			{
				UIDataActivityInfo uidataActivityInfo = keyValuePair.Value as UIDataActivityInfo;
				if (null != uidataActivityInfo && (long)((ulong)uidataActivityInfo.dungeonTeamID) == p.tid)
				{
					registerInfo.type = UETeamPlatformBaseMan.ClientPlatformType.ACTIVITY_INSTANCE;
					flag = true;
					break;
				}
			}
		}
		if (!flag)
		{
			if (registerInfo.RandomType == 1)
			{
				registerInfo.type = UETeamPlatformBaseMan.ClientPlatformType.RANDOM_INSTANCE;
			}
			else
			{
				registerInfo.type = UETeamPlatformBaseMan.ClientPlatformType.TEAM_INSTANCE;
			}
		}
		// DlgDungeon and DlgDungeonRandom are refreshed only while shown; DlgActivityInfo is
		// rechecked whenever it exists.
		DlgDungeon dialog = UEGlobal.GetUIMan().GetDialog<DlgDungeon>();
		if (dialog && dialog.IsShow())
		{
			DlgDungeonCell dungeonCell = dialog.GetDungeonCell((uint)p.tid);
			if (dungeonCell)
			{
				dungeonCell.RefreshTeamRegisterInfo();
			}
			dialog.CheckRegisterFlag();
		}
		DlgActivityInfo dialog2 = UEGlobal.GetUIMan().GetDialog<DlgActivityInfo>();
		if (dialog2)
		{
			dialog2.CheckTeamRegiser();
		}
		DlgDungeonRandom dialog3 = UEGlobal.GetUIMan().GetDialog<DlgDungeonRandom>();
		if (dialog3 != null)
		{
			if (dialog3.IsShow())
			{
				dialog3.RefreshRegisterState();
			}
		}
	}

	public override void DoRegisterCancel(uint dungeonId)
	{
		UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();

		// A team member who is not the leader cannot cancel and only gets a notice. A solo player
		// or the leader goes through to the base cancel.
		if (null != hostPlayer.Team && hostPlayer.Team.GetLeaderId() != hostPlayer.CID)
		{
			UEGlobal.ShowNotify(UEGlobal.GetString("TEAM_MATCH_ONLY_LEADER"), DlgTipMan.MessageType.ERROR, false);
		}
		else
		{
			base.DoRegisterCancel(dungeonId);
		}
	}

	public override void RegisterCancelRe(LANRAREL.PlatformCancel_Re re)
	{
		// Refreshes the same dialogs as RegisterRe and also closes any match dialog, since the
		// registration is gone.
		base.RegisterCancelRe(re);
		DlgDungeon dialog = UEGlobal.GetUIMan().GetDialog<DlgDungeon>();
		if (dialog && dialog.IsShow())
		{
			DlgDungeonCell dungeonCell = dialog.GetDungeonCell((uint)re.tid);
			if (dungeonCell)
			{
				dungeonCell.RefreshTeamRegisterInfo();
			}
			dialog.CheckRegisterFlag();
		}
		DlgActivityInfo dialog2 = UEGlobal.GetUIMan().GetDialog<DlgActivityInfo>();
		if (dialog2)
		{
			dialog2.CheckTeamRegiser();
		}
		DlgTeamMatch dialog3 = UEGlobal.GetUIMan().GetDialog<DlgTeamMatch>();
		if (null != dialog3)
		{
			dialog3.Close();
		}
		DlgDungeonRandom dialog4 = UEGlobal.GetUIMan().GetDialog<DlgDungeonRandom>();
		if (dialog4 != null)
		{
			if (dialog4.IsShow())
			{
				dialog4.RefreshRegisterState();
			}
		}
	}

	public override void MatchOKRe(LANRAREL.PlatformTeamInvite teamInvite)
	{
		base.MatchOKRe(teamInvite);
	}

	/// <summary>
	/// Also reached from RegisterRe with isRegist false. After the base cancel, the match dialog is
	/// reopened and refreshed if MatchOkInfo is still set, and closed otherwise.
	/// </summary>
	protected override void DungeonCancel(uint tid, bool isRegist)
	{
		base.DungeonCancel(tid, isRegist);
		DlgDungeon dialog = UEGlobal.GetUIMan().GetDialog<DlgDungeon>();
		if (dialog && dialog.IsShow())
		{
			DlgDungeonCell dungeonCell = dialog.GetDungeonCell(tid);
			if (dungeonCell)
			{
				dungeonCell.RefreshTeamRegisterInfo();
			}
			dialog.CheckRegisterFlag();
		}
		DlgActivityInfo dialog2 = UEGlobal.GetUIMan().GetDialog<DlgActivityInfo>();
		if (dialog2)
		{
			dialog2.CheckTeamRegiser();
		}
		DlgTeamWaiting dialog3 = UEGlobal.GetUIMan().GetDialog<DlgTeamWaiting>();
		if (dialog3)
		{
			dialog3.UpdateTeamInfo();
		}
		if (null != UEGlobal.GetTeamDungeonMan() && null != UEGlobal.GetTeamDungeonMan().MatchOkInfo)
		{
			DlgTeamMatch dialog4 = UEGlobal.GetUIMan().OpenDialog<DlgTeamMatch>(false);
			if (null != dialog4)
			{
				dialog4.RefreshDungeonInfo();
			}
		}
		else
		{
			UEGlobal.GetUIMan().CloseDialog<DlgTeamMatch>();
		}
		DlgDungeonRandom dialog5 = UEGlobal.GetUIMan().GetDialog<DlgDungeonRandom>();
		if (dialog5 != null)
		{
			if (dialog5.IsShow())
			{
				dialog5.RefreshRegisterState();
			}
		}
	}

	public override void MemberStatusRe(LANRAREL.PlatformTeamInviteStatusNotify notify)
	{
		// The match dialog redraws both member states and its buttons, because the buttons depend
		// on each member's reply.
		base.MemberStatusRe(notify);
		DlgTeamMatch dialog = UEGlobal.GetUIMan().GetDialog<DlgTeamMatch>();
		if (null != dialog)
		{
			dialog.RefreshMemberState();
			dialog.RefreshBtnState();
		}
	}

	public override void MemberRejectRe(LANRAREL.PlatformTeamInviteRejectNotify notify)
	{
		base.MemberRejectRe(notify);
		UEGlobal.ShowNotify(UEGlobal.GetString("TEAM_MATCH_MEMBER_CANCEL"), DlgTipMan.MessageType.ERROR, false);
	}

	/// <summary>
	/// Closes the match dialog after the base clears its data, so no stale match stays on screen.
	/// </summary>
	public override void ClearAllInfo()
	{
		base.ClearAllInfo();
		UEGlobal.GetUIMan().CloseDialog<DlgTeamMatch>();
	}

	public override void ReceiveError(LANRAREL.PlatformRegister_Re p)
	{
		base.ReceiveError(p);
		// Stored so that isRandom and tid are read from the same response the callbacks later act
		// on.
		this.pR = p;
		bool isRandom = this.pR.random_register == 1;
		DYNAMIC_INSTANCE_CONFIG dungeonConfig = UEDataUtil.GetDungeonConfig((uint)this.pR.tid);
		UEDungeon dungeon = UEGlobal.GetDungeon();
		string dungeonName = string.Empty;
		// A random registration uses a generic name. A fixed one needs both the dungeon config and
		// the dungeon manager; if either is missing the method returns before any message is
		// shown.
		if (isRandom)
		{
			dungeonName = UEGlobal.GetString("DUNGEON_RANDOM");
		}
		else
		{
			if (dungeonConfig == null || dungeon == null)
			{
				return;
			}
			dungeonName = dungeon.GetNameWithDiffculty(dungeonConfig);
		}
		string roleName = string.Empty;
		switch (p.retcode)
		{
		case 394:
			// When the failing role is the host, a yes/no box is shown for fixed dungeons only,
			// and its OK runs CallbackVital.
			if (p.err_role == p.roleid)
			{
				roleName = UEGlobal.GetHostPlayerName();
				if (!isRandom)
				{
					UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.YES_NO, string.Format(UEGlobal.GetString("MESSAGEBOX_FAIL_DETAIL_VITAL"), dungeonName), UEGlobal.GetString("TEAM_MATCH_FAIL"), new DlgMsgBox.DelegateMsgBox(this.CallbackVital), null, null, null, false, false, false);
				}
			}
			else
			{
				// Name lookup falls back to the member list of team p.team_id. If the team manager
				// is null the method returns with no message; if the member is not found, roleName
				// stays empty.
				roleName = UEGlobal.GetPlayerName(p.err_role, false);
				
				if (string.IsNullOrEmpty(roleName))
				{
					if (UEGlobal.GetTeamMan() == null)
					{
						return;
					}
					UETeam team = UEGlobal.GetTeamMan().GetTeam(p.team_id, false);
					if (team != null)
					{
						TeamMember memberById = team.GetMemberById(p.err_role);
						if (memberById != null)
						{
							roleName = memberById.name.getString("UNICODE");
						}
					}
				}
			}
			// The same formatted text goes to team chat and to an on-screen notice.
			UEGlobal.AddChatMessage(string.Format(UEGlobal.GetString("BROADCST_FAIL_DETAIL_MATCH"), roleName, UEGlobal.GetNetErrorMsg((NET_ERROR)p.retcode), dungeonName), UENetDef.ChatChannel.TEAM, -1L, null, 0, 0, null, -1L, 0, -1);
			UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("BROADCST_FAIL_DETAIL_MATCH"), roleName, UEGlobal.GetNetErrorMsg((NET_ERROR)p.retcode), dungeonName), DlgTipMan.MessageType.ERROR, false);
			break;
		case 121:
			roleName = UEGlobal.GetPlayerName(p.err_role, false);
			UEGlobal.ShowNotify(roleName + UEGlobal.GetString("ROLE_NOT_IN_LINE"), DlgTipMan.MessageType.ERROR, false);
			break;
		case 115:
			UEGlobal.NotifyNetError((NET_ERROR)p.retcode, false);
			break;
		case 95:
			// The raw err_role value, not a resolved name, is formatted into the message.
			UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("DUNGEON_POWER_ERRO"), p.err_role), DlgTipMan.MessageType.ERROR, false);
			break;
		case 377:
			roleName = string.Empty;
			if (p.err_role == p.roleid)
			{
				roleName = UEGlobal.GetHostPlayerName();
				if (!isRandom)
				{
					if (dungeonConfig != null)
					{
						// Difficulty 0 only gets a notice. Higher difficulties offer a reset box
						// that passes the boxed uint tid to CallbackReset as its first info
						// argument.
						if (dungeonConfig.difficulty == 0)
						{
							UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("MESSAGEBOX_FAIL_DETAIL_MATCH_NORESET"), dungeonName), DlgTipMan.MessageType.ERROR, false);
						}
						else
						{
							UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.YES_NO, string.Format(UEGlobal.GetString("MESSAGEBOX_FAIL_DETAIL_MATCH"), dungeonName), UEGlobal.GetString("TEAM_MATCH_FAIL"), new DlgMsgBox.DelegateMsgBox(this.CallbackReset), (uint)this.pR.tid, null, null, false, false, false);
						}
					}
				}
				else
				{
					UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("MESSAGEBOX_FAIL_DETAIL_MATCH_NORESET"), dungeonName), DlgTipMan.MessageType.ERROR, false);
				}
			}
			else
			{
				roleName = UEGlobal.GetPlayerName(p.err_role, false);
				
				if (string.IsNullOrEmpty(roleName))
				{
					if (UEGlobal.GetTeamMan() == null)
					{
						return;
					}
					UETeam team2 = UEGlobal.GetTeamMan().GetTeam(p.team_id, false);
					if (team2 != null)
					{
						TeamMember memberById2 = team2.GetMemberById(p.err_role);
						if (memberById2 != null)
						{
							roleName = memberById2.name.getString("UNICODE");
						}
					}
				}
				UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("BROADCST_FAIL_DETAIL_MATCH"), roleName, UEGlobal.GetNetErrorMsg((NET_ERROR)p.retcode), dungeonName), DlgTipMan.MessageType.ERROR, false);
			}
			// Every case 377 path also adds the message to team chat. The member branch has
			// already shown its notice; the host branch shows its own notice or box.
			UEGlobal.AddChatMessage(string.Format(UEGlobal.GetString("BROADCST_FAIL_DETAIL_MATCH"), roleName, UEGlobal.GetNetErrorMsg((NET_ERROR)p.retcode), dungeonName), UENetDef.ChatChannel.TEAM, -1L, null, 0, 0, null, -1L, 0, -1);
			break;
		case 379:
			// Delegates to PremiseNotEnough, which stays silent unless the dungeon has a premise
			// item.
			this.PremiseNotEnough((uint)p.tid, p.err_role);
			break;
		default:
			roleName = string.Empty;
			if (p.err_role == p.roleid)
			{
				roleName = UEGlobal.GetHostPlayerName();
			}
			else
			{
				roleName = UEGlobal.GetPlayerName(p.err_role, false);
				if (string.IsNullOrEmpty(roleName))
				{
					if (UEGlobal.GetTeamMan() == null)
					{
						return;
					}
					UETeam team3 = UEGlobal.GetTeamMan().GetTeam(p.team_id, false);
					if (team3 != null)
					{
						TeamMember memberById3 = team3.GetMemberById(p.err_role);
						if (memberById3 != null)
						{
							roleName = memberById3.name.getString("UNICODE");
						}
					}
				}
			}
			UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("BROADCST_FAIL_DETAIL_MATCH"), roleName, UEGlobal.GetNetErrorMsg((NET_ERROR)p.retcode), dungeonName), DlgTipMan.MessageType.ERROR, false);
			UEGlobal.AddChatMessage(string.Format(UEGlobal.GetString("BROADCST_FAIL_DETAIL_MATCH"), roleName, UEGlobal.GetNetErrorMsg((NET_ERROR)p.retcode), dungeonName), UENetDef.ChatChannel.TEAM, -1L, null, 0, 0, null, -1L, 0, -1);
			break;
		}
	}

	/// <summary>
	/// Only the OK button does anything: it opens DlgStrengthPoint.
	/// </summary>
	public void CallbackVital(DlgMsgBox.MB_BUTTON btn, object info1 = null, object info2 = null, object info3 = null)
	{
		if (btn == DlgMsgBox.MB_BUTTON.OK)
		{
			UEGlobal.GetUIMan().OpenDialog<DlgStrengthPoint>(false);
		}
	}

	public void CallbackReset(DlgMsgBox.MB_BUTTON btn, object tid = null, object info2 = null, object info3 = null)
	{
		if (btn == DlgMsgBox.MB_BUTTON.OK)
		{
			// Unboxing requires that tid was boxed as a uint, as ReceiveError does; any other
			// boxed type throws InvalidCastException.
			uint num = (uint)tid;

			DYNAMIC_INSTANCE_CONFIG dungeonConfig = UEDataUtil.GetDungeonConfig(num);
			UEDungeon dungeon = UEGlobal.GetDungeon();
			if (dungeon == null || dungeonConfig == null)
			{
				return;
			}
			
			// A reset is requested only when CheckDungeonReset allows it.
			if (dungeon.CheckDungeonReset(num, true))
			{
				// The price is for the next reset: with 2 resets already used at this difficulty,
				// the price for reset 3 is shown.
				long resetPrice = dungeon.GetResetPrice((UEDungeon.DUNGEON_GRADE)dungeonConfig.difficulty, dungeon.GetDifficultyResetTime(dungeonConfig.difficulty) + 1);
				// When the double-check switch is on, the request waits for an OK on a
				// confirmation box that carries num as param1; otherwise it is sent at once.
				if (UEFunctionSwtich.Get().CheckFuncSwitch(UEFunctionSwtich.FUNC_TYPE.FUNC_CASHPAY_DOUBLECHECK))
				{
					string message = string.Format(UEGlobal.GetString("CASH_PAY_CONFIRM_DUNGEONRESET"), resetPrice);
					UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK_CANCEL, message, string.Empty, delegate(DlgMsgBox.MB_BUTTON whickBtn, object param1, object param2, object param3)
					{
						if (whickBtn == DlgMsgBox.MB_BUTTON.OK)
						{
							UEC2SCmd.CmdResetInstanceTimes((uint)param1);
						}
					}, num, null, null, false, false, false);
				}
				else
				{
					UEC2SCmd.CmdResetInstanceTimes(num);
				}
			}
		}
	}

	public void PremiseNotEnough(uint tid, long who)
	{
		DYNAMIC_INSTANCE_CONFIG dungeonConfig = UEDataUtil.GetDungeonConfig(tid);
		UEDungeon dungeon = UEGlobal.GetDungeon();
		// Nothing is shown unless the config names a premise item with id above 0 and the dungeon
		// manager exists.
		if (dungeonConfig != null && dungeonConfig.premise_item != null && dungeonConfig.premise_item.id > 0 && dungeon != null)
		{
			string itemName = UEDataUtil.GetItemName((uint)dungeonConfig.premise_item.id);
			// The host gets a message without a name; another member's name is looked up and added
			// as the first format argument.
			if (who == UEGlobal.GetHostPlayerID())
			{
				UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("NOT_ENOUGH_PREMISE"), itemName, dungeonConfig.premise_item.count, dungeon.GetNameWithDiffculty(dungeonConfig)), DlgTipMan.MessageType.ERROR, false);
			}
			else
			{
				string playerName = UEGlobal.GetPlayerName(who, false);
				UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("DUNGEON_MEMBER_NOTENOUGH_PREMISE"), new object[]
				{
					playerName,
					itemName,
					dungeonConfig.premise_item.count,
					dungeon.GetNameWithDiffculty(dungeonConfig)
				}), DlgTipMan.MessageType.ERROR, false);
			}
		}
	}

	/// <summary>
	/// True if any entry has this client type, whatever its queue state.
	/// </summary>
	public bool IsHaveRegistType(UETeamPlatformBaseMan.ClientPlatformType clientType)
	{
		for (int i = 0; i < base.RegisterInfoList.Count; i++)
		{
			if (base.RegisterInfoList[i].type == clientType)
			{
				return true;
			}
		}
		return false;
	}

	public bool IsRegisteDungeon(int tid, UETeamPlatformBaseMan.ClientPlatformType type)
	{
		for (int i = 0; i < base.RegisterInfoList.Count; i++)
		{
			// An entry counts only when its type and instance id both match and its state is not
			// NOT_QUEUING. Both ids are widened to long, so a negative tid never matches.
			if (base.RegisterInfoList[i].type == type && (long)((ulong)base.RegisterInfoList[i].instanceId) == (long)tid && base.RegisterInfoList[i].state != UETeamPlatformBaseMan.RegisterState.NOT_QUEUING)
			{
				return true;
			}
		}
		return false;
	}

	public override void DoRegister(uint instanceId, int randomRegiste = 0)
	{
		UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
		if (hostPlayer == null)
		{
			return;
		}
		// A random registration is refused while the host is in any team, even as leader.
		if (randomRegiste > 0 && hostPlayer.Team != null)
		{
			// 不可以带队
			UEGlobal.ShowNotify(UEGlobal.GetString("DUNGEON_RANDOM_ERR_TEAM"), DlgTipMan.MessageType.ERROR, false);
			return;
		}
		
		// A non-leader team member cannot register. The notice appears only when the config and
		// dungeon manager exist; otherwise the call returns with no message.
		if (null != hostPlayer.Team && hostPlayer.Team.GetLeaderId() != hostPlayer.CID)
		{
			DYNAMIC_INSTANCE_CONFIG dungeonConfig = UEDataUtil.GetDungeonConfig(instanceId);
			if (dungeonConfig != null && UEGlobal.GetDungeon() != null)
			{
				UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("DUNGEON_ERRO_LEADER_CAN"), UEGlobal.GetDungeon().GetNameWithDiffculty(dungeonConfig)), DlgTipMan.MessageType.ERROR, false);
			}
		}
		else
		{
			base.DoRegister(instanceId, randomRegiste);
		}
	}

	/// <summary>
	/// Last failed register response, set by ReceiveError.
	/// </summary>
	public LANRAREL.PlatformRegister_Re pR;
}
