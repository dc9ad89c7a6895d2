using System.Collections.Generic;

/// <summary>
/// The lucky draw: for each fund the host can draw with, how many free draws are left and when
/// the next one comes; and the draw results that wait to be shown in chat.
/// </summary>
public class UELottery
{
    // The server sends the free draws in this order.
    public enum FUND_TYPE
    {
        MONEY = 0,
        CASH,
        MOUNT,
        COUNT,
    }

    // What a draw result in chat carries.
    public enum ResultType
    {
        Item = 0,
        Servant,
    }

    public class LotteryFreeInfo
    {
        public FUND_TYPE Type;
        // The server time of the next free draw.
        public int CoolTime;
        public int LeftFreeNum;
    }

    public class LotteryResultChatInfo
    {
        public string Msg;
        public UEIvtrItem Item;
    }

    private readonly Dictionary<FUND_TYPE, LotteryFreeInfo> mFreeInfos = new Dictionary<FUND_TYPE, LotteryFreeInfo>();

    public List<LotteryResultChatInfo> ResultChatInfos = new List<LotteryResultChatInfo>();

    public UELottery()
    {
        for (FUND_TYPE t = FUND_TYPE.MONEY; t < FUND_TYPE.COUNT; t++)
        {
            LotteryFreeInfo info = new LotteryFreeInfo();
            info.Type = t;
            mFreeInfos[t] = info;
        }
    }

    public LotteryFreeInfo GetFreeInfo(FUND_TYPE type)
    {
        LotteryFreeInfo info;
        mFreeInfos.TryGetValue(type, out info);
        return info;
    }

    public bool CanFreeLottery(FUND_TYPE type)
    {
        LotteryFreeInfo info = GetFreeInfo(type);
        return info != null && info.LeftFreeNum > 0 && info.CoolTime <= UETimeUtil.GetTime();
    }

    public bool CanFreeLottery()
    {
        return CanFreeLottery(FUND_TYPE.MONEY) || CanFreeLottery(FUND_TYPE.CASH);
    }

    /// <summary>
    /// A draw came back: the results that waited for it go to chat, and the result dialog shows
    /// what was drawn.
    /// </summary>
    public void On_GSCmd_LuckyDrawResult(UEGSS2CLuckyDrawResult cmd)
    {
        for (int i = 0; i < ResultChatInfos.Count; i++)
        {
            LotteryResultChatInfo info = ResultChatInfos[i];
            UEGlobal.AddChatMessage(info.Msg, UENetDef.ChatChannel.WORLD, -1, null, 0, 0, info.Item);
        }
        ResultChatInfos.Clear();
        DlgLotteryResult result = UEGlobal.GetUIMan().OpenDialog<DlgLotteryResult>(false);
        if (result != null)
            result.SetResult(cmd);
        DlgLottery dlg = UEGlobal.GetUIMan().GetDialog<DlgLottery>();
        if (dlg != null)
            dlg.UpdateView();
    }
}
