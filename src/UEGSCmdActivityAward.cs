/*
 * Handlers for activity, charge-award, buy-back and return-player server commands, registered
 * under their command ids by RegistGSCmdActivityAward. Each handler casts the command to its own
 * type and pushes the data into the welfare manager, treasure, host player or an open dialog, and
 * each returns 0.
 */
using UnityEngine;
using LANRAREL;

public class UEGSCmdActivityAward 
{
	private const int CMD_ACTIVITY_AWARD_INFO = 160;
	private const int CMD_ACCEPT_CHARGE_AWARD_RESULT = 172;
	private const int CMD_BUY_BACK_ACTIVITY_INFO = 295;
	private const int CMD_RETURN_HONOR_INFO = 356;
	private const int CMD_RETURN_INTEGRAL = 357;
	private const int CMD_RETURN_STATUS = 360;

	/// <summary>
	/// Copies each award entry into a ServerDataInfo, then passes the whole array to the welfare
	/// manager with a flag that is true when all is positive.
	/// </summary>
	public static int On_GSCmd_ACTIVITY_AWARD_INFO(UEGSCmd gsCmd)
	{
		UEGSS2CActivityAwardInfo recvCmd = gsCmd as UEGSS2CActivityAwardInfo;
		if(UEGlobal.GetWelfareMan() != null && recvCmd != null && recvCmd.info != null)
		{
			UEWelfareActivity.ServerDataInfo[] datas = new UEWelfareActivity.ServerDataInfo[recvCmd.info.Length];
			for(int i = 0;i < recvCmd.info.Length;++i)
			{
				datas[i] = new UEWelfareActivity.ServerDataInfo();
				UEWelfareActivity.ServerDataInfo serData = datas[i];
				serData.tid = recvCmd.info[i].tid;
				serData.award_qualification = recvCmd.info[i].award_qualification;
				serData.award_value = recvCmd.info[i].award_value;
				serData.award_idx = recvCmd.info[i].award_idx;
				serData.award_mask = recvCmd.info[i].award_mask;
				serData.last_award_time = recvCmd.info[i].last_award_time;

				if(recvCmd.number_infos != null && recvCmd.number_infos.Length > 0)
				{
					for(int j = 0;j < recvCmd.number_infos.Length;++j)
					{
						UEGSS2CActivityAwardInfo.NumberInfo numberInfo = recvCmd.number_infos[j];
						// Index details come from the first number entry with the same tid and a
						// non-empty idx_infos list; the break stops the search there, while a
						// match with an empty list lets the search go on.
						if(numberInfo.tid == serData.tid)
						{
							if(numberInfo.idx_infos != null && numberInfo.idx_infos.Length > 0)
							{
								serData.idxInfos = new UEWelfareActivity.ServerDataInfo.IndexInfo[numberInfo.idx_infos.Length];
								for(int k = 0;k < (serData.idxInfos.Length) ;++k)
								{
									serData.idxInfos[k] = new UEWelfareActivity.ServerDataInfo.IndexInfo();
									UEWelfareActivity.ServerDataInfo.IndexInfo idxInfo = serData.idxInfos[k];
									idxInfo.idx = numberInfo.idx_infos[k].index;
									idxInfo.number = numberInfo.idx_infos[k].number;
								}
								break;
							}
						}
					}
				}
			}
			UEGlobal.GetWelfareMan().OnReceiveServerData(recvCmd.all>0,datas,true);
		}

		return 0;
	}

	private static int On_GSCmd_ACCEPT_CHARGE_AWARD_RESULT(UEGSCmd gsCmd)
	{
		UEGSS2CAcceptChargeAwardResult rs = gsCmd as UEGSS2CAcceptChargeAwardResult;
		if (rs != null && rs.objs != null)
		{
			for (int i = 0; i < rs.objs.Length; ++i)
			{
				// Builds a temporary item only to show a pickup notice for each returned object
				// and count.
				UEIvtrItem obj = UEIvtrItem.CreateItem(rs.objs[i].tid, 0, rs.objs[i].count);
				if (obj != null)
				{
					UEGlobal.NotifyGetItem(obj, rs.objs[i].count);
				}
			}
		}
		return 0;
	}


	private static int On_GSCmd_BUY_BACK_ACTIVITY_INFO(UEGSCmd gsCmd)
	{
		UEGSS2CBuyBackActivityInfo recvCmd = gsCmd as UEGSS2CBuyBackActivityInfo;
		if(UEGlobal.GetWelfareMan()!=null && recvCmd != null && recvCmd.infos != null)
		{
			UEWelfareActivityBuyBack buyBackActivity = UEGlobal.GetWelfareMan().GetBuyBackActivity();
			if(buyBackActivity != null)
			{
				buyBackActivity.OnReceiveServerBuyBackActivityData(recvCmd);
			}
		}
		return 0;
	}

	private static int On_GSCmd_RETURN_HONOR_INOF(UEGSCmd gsCmd)
	{
		UEGSS2CReturnHonorInfo honorInfo = gsCmd as UEGSS2CReturnHonorInfo;
		
		UEWelfareMan man = UEGlobal.GetWelfareMan();
		// Replaces or merges the honor list depending on isRefreshAll, then redraws the dialog if
		// it is open.
		man.RefreshReturnHonor(honorInfo.HonorInfoLst, honorInfo.isRefreshAll);
		
		DlgWelfareReturnHonor dlg = UEGlobal.GetUIMan().GetDialog<DlgWelfareReturnHonor>();
		if(dlg != null)
		{
			dlg.RefreshHonorInfo();
		}
		
		return 0;
	}
	
	private static int On_GSCmd_RETURN_INTEGRAL(UEGSCmd gsCmd)
	{
		UEGSS2CReturnIntegral integral = gsCmd as UEGSS2CReturnIntegral;
		
		UEHostTreasure tr = UEGlobal.GetHostTreasure();
		if(tr != null)
		{
			// Stores the integral value, then refreshes the same honor dialog.
			tr.ReturnIntegral = integral.value;
		}
		
		DlgWelfareReturnHonor dlg = UEGlobal.GetUIMan().GetDialog<DlgWelfareReturnHonor>();
		if(dlg != null)
		{
			dlg.RefreshHonorInfo();
		}
		
		return 0;
	}

	private static int On_GSCmd_Return_Status(UEGSCmd gsCmd)
	{
		UEGSS2CReturnStatus rt = gsCmd as UEGSS2CReturnStatus;
		
		UEHostPlayer hp = UEGlobal.GetHostPlayer();
		if(hp!=null)
		{
			hp.is_return_role = rt.is_return_role;
			hp.last_return_time = rt.last_return_time;
		}
		
		return 0;
	}


	/// <summary>
	/// A null handler registers nothing.
	/// </summary>
	public static void RegistGSCmdActivityAward(UEGSCmdHandler handler)
	{
		if (handler == null)
			return;
		handler.RegisterCmdHandler(CMD_ACTIVITY_AWARD_INFO, On_GSCmd_ACTIVITY_AWARD_INFO);
		handler.RegisterCmdHandler(CMD_ACCEPT_CHARGE_AWARD_RESULT, On_GSCmd_ACCEPT_CHARGE_AWARD_RESULT);
		handler.RegisterCmdHandler(CMD_BUY_BACK_ACTIVITY_INFO, On_GSCmd_BUY_BACK_ACTIVITY_INFO);
		handler.RegisterCmdHandler(CMD_RETURN_HONOR_INFO,On_GSCmd_RETURN_HONOR_INOF);
		handler.RegisterCmdHandler(CMD_RETURN_INTEGRAL,On_GSCmd_RETURN_INTEGRAL);
		handler.RegisterCmdHandler(CMD_RETURN_STATUS,On_GSCmd_Return_Status);
	}
}
