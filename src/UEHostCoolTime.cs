using System.Collections.Generic;

/// <summary>
/// The host's cooldowns by the server's index: each counts down over the ticks to 0.
/// A skill's cooldown lies at SKILL_CT_START plus the skill id. The long cooldowns count the
/// exchanges made against each exchange's limit.
/// </summary>
public class UEHostCoolTime
{
    public const int SKILL_CT_START = 1024;

    public class CoolTime
    {
        public int CurTime;
        public int MaxTime;
    }

    public class LongCoolDown
    {
        public int ID;
        public uint Exchange_Count;
    }

    private Dictionary<int, CoolTime> mCoolTimes = new Dictionary<int, CoolTime>();

    public UEHostCoolTime()
    {
        LongCoolDownMap = new Dictionary<int, LongCoolDown>();
    }

    public Dictionary<int, LongCoolDown> LongCoolDownMap { get; private set; }

    /// <summary>
    /// Sets the cooldown idx to run for cdTime ms out of maxTime. An index the server has sent
    /// stays known at 0 once over: the pack arranging asks for its cooldowns 10 and 11 and counts
    /// an unknown one as still running.
    /// </summary>
    public void SetCoolTime(int idx, int cdTime, int maxTime)
    {
        CoolTime ct;
        if (!mCoolTimes.TryGetValue(idx, out ct))
        {
            ct = new CoolTime();
            mCoolTimes[idx] = ct;
        }
        ct.CurTime = cdTime < 0 ? 0 : cdTime;
        ct.MaxTime = maxTime < ct.CurTime ? ct.CurTime : maxTime;
    }

    public CoolTime GetCoolTime(int idx)
    {
        CoolTime ct;
        mCoolTimes.TryGetValue(idx, out ct);
        return ct;
    }

    public CoolTime GetSkillCT(int idSkill)
    {
        return GetCoolTime(SKILL_CT_START + idSkill);
    }

    /// <summary>
    /// The share of the skill's cooldown still to run, from 1 when just set to 0 when over.
    /// </summary>
    public float GetSkillCTPercent(int idSkill)
    {
        CoolTime ct = GetSkillCT(idSkill);
        if (ct == null || ct.MaxTime <= 0)
            return 0.0f;
        return (float)ct.CurTime / ct.MaxTime;
    }

    public void Tick(uint deltime)
    {
        foreach (CoolTime ct in mCoolTimes.Values)
        {
            if (ct.CurTime <= 0)
                continue;
            ct.CurTime -= (int)deltime;
            if (ct.CurTime < 0)
                ct.CurTime = 0;
        }
    }

    /// <summary>
    /// The server's whole list of exchange counts replaces the one kept.
    /// </summary>
    public void MsgLongCoolDownData(UEGSS2CLongCoolDown cmd)
    {
        LongCoolDownMap.Clear();
        for (int i = 0; i < cmd.count; i++)
        {
            SetExchangeCount(cmd.itemList[i].id, (uint)cmd.itemList[i].exchange_count);
        }
    }

    public void SetLongCoolDown(UEGSS2CSetLongCoolDown cmd)
    {
        SetExchangeCount(cmd.id, (uint)cmd.exchange_count);
    }

    private void SetExchangeCount(int id, uint count)
    {
        LongCoolDown cd;
        if (!LongCoolDownMap.TryGetValue(id, out cd))
        {
            cd = new LongCoolDown();
            cd.ID = id;
            LongCoolDownMap[id] = cd;
        }
        cd.Exchange_Count = count;
    }
}
