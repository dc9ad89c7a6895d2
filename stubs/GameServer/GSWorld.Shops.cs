// Stands in for the game server: the shops' and welfare's answers (exchange counts, the auction's
// items and money, the sign-in, the lucky draw and the VIP level, kept in the role's vars).
using System.Collections.Generic;
using LANRAREL;
using LANRAREL.Common;

public partial class GSWorld
{
    // The exchanges done of a config, as the client shows the times left.
    private void SendExchangeCount(int configId)
    {
        int done = Bump("exchange." + configId);
        UEGSS2CSetLongCoolDown cd = Make<UEGSS2CSetLongCoolDown>();
        cd.id = configId;
        cd.exchange_count = (uint)done;
        Send(cd);
    }

    // The count of the item at the slot of the pack leaves the pack (for a lot).
    public bool TakePackSlot(int location, int slot, int tid, int count)
    {
        List<GSItem> pack = Pack(location);
        GSItem item = At(pack, slot);
        if (item == null || item.tid != tid || item.count < count || count <= 0)
        {
            return false;
        }
        item.count -= count;
        if (item.count == 0)
        {
            pack.Remove(item);
        }
        SendPack(location);
        return true;
    }

    // A lot bought: its price paid and its item in the pack.
    public void Buy(int tid, int count, uint price)
    {
        mRole.money -= price;
        AddItem(tid, count);
        SendPack();
        SendMoney();
    }

    // The sign-in award's money for the day signed in.
    private const int SIGN_IN_MONEY = 100;

    // Whether the time kept in the var is today's.
    private bool Today(string name)
    {
        int last = Var(name);
        return last > 0 && UETimeUtil.InSameDay(last, UETimeUtil.GetTime());
    }

    // The welfare state the client asks for with the rest of its data.
    private void SendWelfareData()
    {
        SendSignIn();
        SendLuckyDraw();
        UEGSS2CVIPInfo vip = Make<UEGSS2CVIPInfo>();
        vip.viplevel = (byte)Var("vip.level");
        vip.cash_add = Var("vip.cash");
        vip.vip_gift_received = Var("vip.gift");
        Send(vip);
    }

    // The sign-in activity: the days signed in, each one's award taken, and when the last was.
    private void SendSignIn()
    {
        UEGSS2CActivityAwardInfo award = Make<UEGSS2CActivityAwardInfo>();
        UEGSS2CActivityAwardInfo.Info info = new UEGSS2CActivityAwardInfo.Info();
        info.tid = UEWelfareMan.ACC_SIGN_IN_ID;
        info.award_qualification = 1;
        info.award_idx = Var("signin.days");
        info.award_mask = (1 << info.award_idx) - 1;
        info.last_award_time = Var("signin.last");
        // The buy-back activity: the days missed that can be bought back.
        UEGSS2CActivityAwardInfo.Info buyBack = new UEGSS2CActivityAwardInfo.Info();
        buyBack.tid = UEWelfareMan.BUY_BACK_ID;
        buyBack.award_qualification = Var("buyback.days") > 0 ? 1 : 0;
        buyBack.award_idx = Var("buyback.days");
        award.info = new UEGSS2CActivityAwardInfo.Info[] { info, buyBack };
        award.number_infos = new UEGSS2CActivityAwardInfo.NumberInfo[0];
        Send(award);
        // Each missed day not bought back yet, by its index.
        List<int> days = new List<int>();
        for (int day = 0; day < buyBack.award_idx; day++)
        {
            if ((buyBack.award_mask & (1 << day)) == 0)
            {
                days.Add(day);
            }
        }
        UEGSS2CBuyBackActivityInfo buyBackInfo = Make<UEGSS2CBuyBackActivityInfo>();
        buyBackInfo.infos = days.ToArray();
        Send(buyBackInfo);
    }

    // One free draw a day with money and with cash; the mounts' draw gives none here.
    private void SendLuckyDraw()
    {
        UEGSS2CLuckyDrawData data = Make<UEGSS2CLuckyDrawData>();
        data.freeDatas = new UEGSS2CLuckyDrawData.FreeData[(int)UELottery.FUND_TYPE.COUNT];
        for (int i = 0; i < data.freeDatas.Length; i++)
        {
            data.freeDatas[i] = new UEGSS2CLuckyDrawData.FreeData();
            data.freeDatas[i].free_draw_times = i == (int)UELottery.FUND_TYPE.MOUNT || Today("draw.last." + i) ? 0 : 1;
        }
        Send(data);
    }

    // Today's sign-in gives its money once a day.
    private void GetActivityAward(UEGSC2SGetActivityAward op)
    {
        if (op.tid == UEWelfareMan.ACC_SIGN_IN_ID && !Today("signin.last"))
        {
            Bump("signin.days");
            mRole.vars["signin.last"] = UETimeUtil.GetTime();
            mRole.money += SIGN_IN_MONEY;
            SendMoney();
        }
        SendSignIn();
    }

    // The day's free draw, else one paid for, gives an award drawn from the fund's draw; the world
    // is told of it in the draw's text before the drawer is told what he drew.
    private void LuckyDraw(UEGSC2SLuckyDraw op)
    {
        string key = "draw.last." + op.fund_type;
        bool free = !Today(key);
        int money, text, tid, count;
        bool drawn = mLink.Templates.LuckyDraw(op.fund_type, new System.Random(), out money, out text, out tid, out count);
        if (!drawn || (!free && mRole.money < money))
        {
            UEGSS2CErrorMessage err = Make<UEGSS2CErrorMessage>();
            err.message = (int)(drawn ? GS_ERROR.ERR_MONEY_NOT_ENOUGH : GS_ERROR.ERR_FATAL_ERR);
            Send(err);
            return;
        }
        if (free)
        {
            mRole.vars[key] = UETimeUtil.GetTime();
        }
        else
        {
            mRole.money -= money;
            SendMoney();
        }
        AddItem(tid, count);
        SendPack();
        OctetsStreamLE data = new OctetsStreamLE();
        data.marshal(text).marshal(tid).marshal((int)UELottery.ResultType.Item).marshal(mRole.name);
        data.marshal(0u).marshal((ushort)0);
        WorldChat chat = new WorldChat();
        chat.channel = (byte)UENetDef.ChatChannel.WORLD;
        chat.roleid = (long)CHAT_SRC_TYPE.MSG_LUCKY_DRAW;
        chat.data = data;
        mLink.Server.Broadcast(chat);
        UEGSS2CLuckyDrawResult result = Make<UEGSS2CLuckyDrawResult>();
        result.fund_type = op.fund_type;
        result.item_tid = tid;
        result.item_count = count;
        Send(result);
        SendLuckyDraw();
    }
}
