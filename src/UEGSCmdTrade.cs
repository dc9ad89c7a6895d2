/*
 * Applies money pickups and spending from the server to the host treasure as signed deltas and,
 * for spending, adds a local chat line. RegistGSCmdTrade binds both handlers.
 */
using UnityEngine;

using BelraVex;

public class UEGSCmdTrade
{
    public static int On_GSCmd_PICKUP_MONEY(UEGSCmd gsCmd)
    {
        UEGSS2CPickupMoney recv = gsCmd as UEGSS2CPickupMoney;

        UEHostTreasure hostTreasure = UEGlobal.GetHostTreasure();
        if (hostTreasure != null)
        {
            hostTreasure.MoneyDeal(recv.amount);
        }
        return 0;
    }

    public static int On_GSCmd_SPEND_MONEY(UEGSCmd gsCmd)
    {
        UEGSS2CSpendMoney recv = gsCmd as UEGSS2CSpendMoney;

        UEHostTreasure hostTreasure = UEGlobal.GetHostTreasure();
        if (hostTreasure != null)
        {
            // cost is negated because MoneyDeal also takes gains, so cost 30 becomes a delta of
            // -30; the chat line below is added even when no treasure exists.
            hostTreasure.MoneyDeal(-recv.cost);
        }

        string chatStr = "Spend Money: " + recv.cost;
        UEGlobal.AddChatMessage(chatStr,
                        UENetDef.ChatChannel.LOCAL, -1, null, 0, 0, null, -1, 0/*group*/, -1);
        return 0;
    }

    public static void RegistGSCmdTrade(UEGSCmdHandler handler)
    {
        if (handler == null)
        {
            return;
        }

        handler.RegisterCmdHandler(UENetDef.GSCmdType.GSCmd_PICKUP_MONEY, On_GSCmd_PICKUP_MONEY);
        handler.RegisterCmdHandler(UENetDef.GSCmdType.GSCmd_SPEND_MONEY, On_GSCmd_SPEND_MONEY);
    }
}
