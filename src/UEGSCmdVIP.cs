/*
 * Handles VIP and Midas data. VIP info updates the host VIP record and refreshes the VIP gift and
 * host player dialogs; Midas replies set the dialog's daily count or credit gold and refresh the
 * Midas and strength-point dialogs. These handlers use direct casts, so a message of another type
 * throws InvalidCastException instead of yielding null.
 */
using UnityEngine;

/// <summary>
/// 点金相关
/// </summary>
public class UEGSCmdVIP
{
	public static void RegistGSCmdVIP(UEGSCmdHandler handler)
	{
		if (handler == null)
		{
			return;
		}
		handler.RegisterCmdHandler((int)UENetDef.GSCmdType.GSCmd_LTO_VIP_INFO, On_GSCmd_VIPINFO);
		handler.RegisterCmdHandler((int)UENetDef.GSCmdType.GSCmd_LTO_MIDAS_INFO, On_GSCmd_MIDASINFO);
		handler.RegisterCmdHandler((int)UENetDef.GSCmdType.GSCmd_LTO_MIDAS_GET_MONEY, On_GSCmd_GET_MONEY);
	}

	public static int On_GSCmd_VIPINFO(UEGSCmd gsCmd)
	{
		UEGSS2CVIPInfo recvCmd = (UEGSS2CVIPInfo)gsCmd;

		UEHostVip vip = UEGlobal.GetVipInfo();
		if (vip != null)
		{
			vip.UpdateInfo(recvCmd.viplevel, recvCmd.cash_add, recvCmd.vip_gift_received);
		}

		DlgVIPGift dlg = UEGlobal.GetUIMan().GetDialog<DlgVIPGift>();
		if (dlg != null)
		{
			dlg.UpDateUI();
		}

		DlgHostPlayer hpd = UEGlobal.GetUIMan().GetDialog<DlgHostPlayer>();
		if (hpd != null)
		{
			hpd.UpdateVip();
		}

		return 0;
	}

	public static int On_GSCmd_MIDASINFO(UEGSCmd gsCmd)
	{
		UEGSS2CMidasInfo recvCmd = (UEGSS2CMidasInfo)gsCmd;

		DlgMidas dlg =  UEGlobal.GetUIMan().GetDialog<DlgMidas>();
		if (dlg != null)
			dlg.SetTimes(recvCmd.times_today);

		return 0;
	}

	public static int On_GSCmd_GET_MONEY(UEGSCmd gsCmd)
	{
		UEGSS2CMidasGetMoney recvCmd = (UEGSS2CMidasGetMoney)gsCmd;

		UEHostTreasure ht = UEGlobal.GetHostTreasure();
		if (ht != null)
		{
			// get_money is credited through MoneyDeal before the Midas and strength-point dialogs
			// display the result.
			ht.MoneyDeal(recvCmd.get_money);
		}

		DlgMidas dlg  = UEGlobal.GetUIMan().GetDialog<DlgMidas>();
		if (dlg != null)
			dlg.SetGetMoney(recvCmd.use_cash, recvCmd.use_bindcash, recvCmd.get_money, recvCmd.times_today);

		DlgStrengthPoint getPoint = UEGlobal.GetUIMan().GetDialog<DlgStrengthPoint>();
		if (getPoint != null)
			getPoint.DisplayMoney();

		return 0;

	}
}
