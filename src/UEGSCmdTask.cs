/*
 * Handles task and money messages from the server. Task lists and variable data go to the host
 * task manager, and weekly wipeout counts update that manager and the weekly-task dialog. Money
 * deliveries adjust the host treasure and may show a tip. Each handler returns 0, and
 * RegistGSCmdTask binds all six.
 */
using UnityEngine;

using BelraVex;

public class UEGSCmdTask
{
    public static int On_GSCmd_ACTIVE_TASK_LIST(UEGSCmd gsCmd)
    {
        UEGSS2CTaskList taskListCmd = gsCmd as UEGSS2CTaskList;
        UEHostTask taskMan = UEGlobal.GetHostTaskMan();
        if (taskMan != null)
        {
            taskMan.OnCmdActiveTaskList(taskListCmd);
        }
        return 0;
    }

    public static int On_GSCmd_TASK_DELIVER_EXP(UEGSCmd gsCmd)
    {
        UEGSS2CTaskDeliverExp recv = gsCmd as UEGSS2CTaskDeliverExp;

        return 0;
    }

    public static int On_GSCmd_DELIVER_MONEY(UEGSCmd gsCmd)
    {
        UEGSS2CDeliverMoney recv = gsCmd as UEGSS2CDeliverMoney;

        UEHostTreasure hostTreasure = UEGlobal.GetHostTreasure();
        if (hostTreasure != null)
        {
            // MoneyDeal is given the delta, then Money is set to recv.curMoney, so the stored
            // total ends at the server figure.
            hostTreasure.MoneyDeal(recv.amount);
            hostTreasure.Money = recv.curMoney;
        }

        // Tips appear only for gains and only for the four listed reasons: amount 100 with reason
        // TASK shows a tip of 100, while a loss, a zero amount or any other reason shows nothing.
        if (recv.amount > 0)
        {
            UENetDef.MoneyChangeReason reason = (UENetDef.MoneyChangeReason)recv.reason;
            switch (reason)
            {
                case UENetDef.MoneyChangeReason.MONEY_CHANGE_REASON_TASK:
                case UENetDef.MoneyChangeReason.MONEY_CHANGE_REASON_MAIL:
                case UENetDef.MoneyChangeReason.MONEY_CHANGE_REASON_INSTANCE_WIPEOUT:
                case UENetDef.MoneyChangeReason.MONEY_CHANGE_REASON_GIFT_CARD://礼品码
                    {
                        // Unlike the other dialog lookups in this file, this one uses OpenDialog
                        // rather than GetDialog.
                        DlgTipMan hostTip = UEGlobal.GetUIMan().OpenDialog<DlgTipMan>(false);
                        if (hostTip != null)
                        {
                            hostTip.ShowMoneyTip(recv.amount);
                        }
                    }
                    break;
                default:
                    break;
            }
        }
        return 0;
    }

    public static int On_GSCmd_TASK_DELIVER_REPUTATION(UEGSCmd gsCmd)
    {
        UEGSS2CTaskDeliverReputation recv = gsCmd as UEGSS2CTaskDeliverReputation;
        return 0;
    }

    //变量任务列表
    public static int On_GSCmd_TASK_VAR_DATA(UEGSCmd gsCmd)
    {
        UEGSS2CTaskVARData taskVarlist = gsCmd as UEGSS2CTaskVARData;

        UEHostTask taskMan = UEGlobal.GetHostTaskMan();
        if (taskMan != null)
        {
            taskMan.OnCmdVARTaskData(taskVarlist);
        }
        return 0;
    }

    // 周常任务扫荡时间限制
    public static int On_GSCmd_WIPEOUT_WEEK_TASK(UEGSCmd gsCmd)
    {
        UEGSS2CWIPEOUTTASKINFO recvInfo = gsCmd as UEGSS2CWIPEOUTTASKINFO;
        UEHostTask taskMan = UEGlobal.GetHostTaskMan();
        if (taskMan != null)
        {
            // The stored count is replaced with the server value; the weekly dialog, if open, then
            // refreshes its weekly list before its wipeout info.
            taskMan.WipeoutWeekTaskTime = recvInfo.week_wipeout_times;
        }

        DlgWeeklyTask dlg = UEGlobal.GetUIMan().GetDialog<DlgWeeklyTask>();
        if (dlg != null)
        {
            dlg.RefreshData(UETaskUIMan.TASK_DATELY_TYPE.Weekly);
            dlg.RefreshWipeoutInfo();
        }

        return 0;
    }

    public static void RegistGSCmdTask(UEGSCmdHandler handler)
    {
        if (handler == null)
        {
            return;
        }

        handler.RegisterCmdHandler(UENetDef.GSCmdType.GSCmd_ACTIVE_TASK_LIST, On_GSCmd_ACTIVE_TASK_LIST);
        handler.RegisterCmdHandler(UENetDef.GSCmdType.GSCmd_TASK_DELIVER_EXP, On_GSCmd_TASK_DELIVER_EXP);
        handler.RegisterCmdHandler(UENetDef.GSCmdType.GSCmd_DELIVER_MONEY, On_GSCmd_DELIVER_MONEY);
        handler.RegisterCmdHandler(UENetDef.GSCmdType.GSCmd_TASK_DELIVER_REPUTATION, On_GSCmd_TASK_DELIVER_REPUTATION);
        handler.RegisterCmdHandler(UENetDef.GSCmdType.GSCmd_TASK_VAR_DATA, On_GSCmd_TASK_VAR_DATA);
        handler.RegisterCmdHandler(UENetDef.GSCmdType.GSCmd_WIPEOUT_WEEK_TASK, On_GSCmd_WIPEOUT_WEEK_TASK);
    }
}
