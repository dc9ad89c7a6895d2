/*
 * Applies lottery commands from the server. The data command writes each fund type's next
 * free-draw timestamp and remaining free draws into UELottery and then refreshes the lottery
 * dialog. The result command is passed to UELottery as a whole. RegisterPrtclLuckyDraw binds both
 * protocol ids, and the two fields cache their delegates.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

public class UEGSCmdLuckyDraw
{
	private static UEGSCmdHandler.GSCmdHandler s_pNotifyHandler;
    private static UEGSCmdHandler.GSCmdHandler sDataHandler;
    
	private static int On_GSCmd_LuckyDrawData(UEGSCmd gsCmd)
	{
        UEGSS2CLuckyDrawData ludky = gsCmd as UEGSS2CLuckyDrawData;
        // A message of another type or a missing lottery drops the command, and the dialog is not
        // refreshed.
        if (ludky == null || UEGlobal.GetLottery() == null)
            return 0;

        UELottery lottery = UEGlobal.GetLottery();
        if (lottery != null)
        {
            // The array index doubles as the fund type: freeDatas[1] updates
            // GetFreeInfo((FUND_TYPE)1). Fund types with no info object are skipped.
            for (int i = 0; i < ludky.freeDatas.Length; ++i)
            {
                UELottery.LotteryFreeInfo info = lottery.GetFreeInfo((UELottery.FUND_TYPE)i);
                if (info != null)
                {
                    info.CoolTime = ludky.freeDatas[i].next_free_draw_timestamp;
                    info.LeftFreeNum = ludky.freeDatas[i].free_draw_times;
                }
            }
        }

        // The dialog is refreshed once, after all entries are applied, and only if GetDialog
        // returns one.
        DlgLottery dlg = UEGlobal.GetUIMan().GetDialog<DlgLottery>();
        if(dlg != null)
            dlg.UpdateView();
		return 0;
	}

    private static int On_GSCmd_LuckyDrawResult(UEGSCmd gsCmd)
    {
        UEGSS2CLuckyDrawResult ludky = gsCmd as UEGSS2CLuckyDrawResult;
        if (ludky == null || UEGlobal.GetLottery() == null)
            return 0;

        UEGlobal.GetLottery().On_GSCmd_LuckyDrawResult(ludky);

        return 0;
    }
	public static void RegisterPrtclLuckyDraw(UEGSCmdHandler handler)
	{
		if ( handler == null )
			return;

        handler.RegisterCmdHandler((int)LANRAREL.PROTOCOL_LUCKYDRAWSEND.LANRAREL_MSG_LUCKYDRAWSEND_RESULT,
		                                      s_pNotifyHandler != null ? s_pNotifyHandler : s_pNotifyHandler = new UEGSCmdHandler.GSCmdHandler(On_GSCmd_LuckyDrawResult));

        handler.RegisterCmdHandler((int)LANRAREL.PROTOCOL_LUCKYDRAWSEND.LANRAREL_MSG_LUCKYDRAWSEND_DATA,
		                                sDataHandler != null ? sDataHandler : sDataHandler = new UEGSCmdHandler.GSCmdHandler(On_GSCmd_LuckyDrawData));
	}
}
