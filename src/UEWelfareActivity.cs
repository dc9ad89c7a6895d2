using System;

/// <summary>
/// A welfare activity with the award state the server keeps for the host: whether it qualifies,
/// the value it has reached, the awards taken (a bit each in award_mask), when it last took one,
/// and for counted awards how many of each index.
/// </summary>
public class UEWelfareActivity : UEWelfareBase
{
    public class ServerDataInfo
    {
        public class IndexInfo
        {
            public int idx;
            public int number;
        }

        public long tid;
        public int award_qualification;
        public int award_value;
        public int award_idx;
        public int award_mask;
        public int last_award_time;
        public int award_cur_finish_state;
        public IndexInfo[] idxInfos;
    }

    // Days a card activity lasts once bought.
    public int CardDays;

    public ServerDataInfo Data { get; private set; }

    public UEWelfareActivity(long id) : base(id)
    {
    }

    public virtual void OnServerData(ServerDataInfo data)
    {
        Data = data;
    }

    /// <summary>
    /// Awards reached (award_idx of them) of which some is not taken yet.
    /// </summary>
    public bool HasUngetedAward()
    {
        if (Data == null || Data.award_qualification <= 0)
            return false;
        for (int i = 0; i < Data.award_idx && i < 32; i++)
        {
            if ((Data.award_mask & (1 << i)) == 0)
                return true;
        }
        return false;
    }

    /// <summary>
    /// An award to show: the activity is on and some award is reached and not taken.
    /// </summary>
    public virtual bool HasCanShowAward()
    {
        return GetState() == ActivityState.Doing && HasUngetedAward();
    }

    /// <summary>
    /// Whether an award was taken today (by the server's day).
    /// </summary>
    public bool TookAwardToday()
    {
        return Data != null && Data.last_award_time > 0 && UETimeUtil.InSameDay(Data.last_award_time, ServerNow());
    }

    /// <summary>
    /// The days a bought card still runs; -1 when none runs.
    /// </summary>
    public int GetCardLeftDays()
    {
        if (Data == null || Data.last_award_time <= 0 || CardDays <= 0)
            return -1;
        int used = UETimeUtil.GetIntervalDay(UETimeUtil.MakeTime(Data.last_award_time, DateTimeKind.Utc),
            UETimeUtil.MakeTime(ServerNow(), DateTimeKind.Utc), true);
        int left = CardDays - Data.award_value - used;
        return left < 0 ? -1 : left;
    }

    protected static int ServerNow()
    {
        return UEGlobal.GetGame() != null ? UEGlobal.GetGame().GetServGMTTime() : UETimeUtil.GetTime();
    }
}
