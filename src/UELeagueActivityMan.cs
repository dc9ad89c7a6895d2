/*
 * Keeps one ActivityInfo per league activity type, made on first use by GetInfo and updated from
 * server replies and game server commands as activities open, end, grant experience, or see the
 * host enter or leave their region. The war also owns a LeagueWar object that exists only while
 * the war is known to be open. That object is created by an open reply or an activity info command
 * and dropped when the war ends or a reply says it is closed. Replies and commands that change
 * openness refresh the activity dialog if it is open.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The league activities (war, dinner, boss, guard core, camp battle): which are open, on which
/// line and map and where, whether the host is in one's region, the experience they gave, and
/// the war's maps and own score.
/// </summary>
public class UELeagueActivityMan
{
    public enum LeagueActivityType
    {
        War = 0,
        Dinner,
        Boss,
        LAT_GUARDCORE,
        LAT_CAMP_BATTLE,
    }

    public class ActivityInfo
    {
        public bool open;
        public int lineId;
        public int mapId;
        public Vector3 pos;
        public bool inRegion;
        public long exp;
        public int remainTime;
        public UEGSCmd lastInfo;
    }

    public class LeagueWar
    {
        public UEGSS2CLEAGUE_FREEWAR_SELF SelfScore { get; private set; }

        public void SetSelfScore(UEGSS2CLEAGUE_FREEWAR_SELF score)
        {
            SelfScore = score;
        }
    }

    // The war's seventh day is the purgatory day.
    public const System.DayOfWeek PURGATORY_DAY = System.DayOfWeek.Sunday;

    private Dictionary<LeagueActivityType, ActivityInfo> mInfos = new Dictionary<LeagueActivityType, ActivityInfo>();
    private LeagueWar mLeagueWar;

    public LANRAREL.GetLeagueWarMapList_Re WarMapList { get; private set; }

    public ActivityInfo GetInfo(LeagueActivityType type)
    {
        ActivityInfo info;
        // Any type, even one no reply has named, gets a default entry, so callers never get null,
        // and a missing entry reads as closed.
        if (!mInfos.TryGetValue(type, out info))
        {
            info = new ActivityInfo();
            mInfos[type] = info;
        }
        return info;
    }

    /// <summary>
    /// The war under way, or null outside one.
    /// </summary>
    public LeagueWar GetLeagueWar()
    {
        return mLeagueWar;
    }

    public void OnGetLeagueActivityRe(LeagueActivityType type, bool open, int lineId, int mapId, Vector3 pos)
    {
        ActivityInfo info = GetInfo(type);
        info.open = open;
        info.lineId = lineId;
        info.mapId = mapId;
        info.pos = pos;
        if (type == LeagueActivityType.War)
        {
            // An open reply keeps the existing LeagueWar, so a self score already set survives; a
            // closed reply drops it.
            mLeagueWar = open ? (mLeagueWar != null ? mLeagueWar : new LeagueWar()) : null;
        }
        DlgLeagueActivity dlg = UEGlobal.GetUIMan().GetDialog<DlgLeagueActivity>();
        if (dlg != null)
        {
            dlg.RefreshActivity();
        }
    }

    public void OnGetLeagueActivityConfigRe(LANRAREL.GetLeagueActivityCfg_Re data)
    {
        // The reply's act_type is cast straight to the enum, so its values must follow the enum's
        // order, with War as 0.
        GetInfo((LeagueActivityType)data.act_type).remainTime = data.remain_time;
    }

    public void OnGetLeagueWarMapList_Re(LANRAREL.GetLeagueWarMapList_Re re)
    {
        WarMapList = re;
    }

    public void On_GSCmd_LEAGUE_ACTIVITY_INFO(LeagueActivityType type, UEGSCmd cmd)
    {
        ActivityInfo info = GetInfo(type);
        info.lastInfo = cmd;
        // Receiving activity info marks the activity open, even without an earlier open reply.
        info.open = true;
        if (type == LeagueActivityType.War && mLeagueWar == null)
        {
            mLeagueWar = new LeagueWar();
        }
        DlgLeagueActivity dlg = UEGlobal.GetUIMan().GetDialog<DlgLeagueActivity>();
        if (dlg != null)
        {
            dlg.RefreshActivity();
        }
    }

    public void OnLeagueActivityEnd(LeagueActivityType type)
    {
        ActivityInfo info = GetInfo(type);
        info.open = false;
        info.inRegion = false;
        if (type == LeagueActivityType.War)
        {
            mLeagueWar = null;
        }
    }

    public void OnReceiveTaskExp(long exp, LeagueActivityType type)
    {
        // Experience adds up across rewards for the life of this manager instead of being
        // replaced.
        GetInfo(type).exp += exp;
    }

    public void OnEnterLeagueRegion(LeagueActivityType type)
    {
        GetInfo(type).inRegion = true;
    }

    public void OnLeaveLeagueRegion(LeagueActivityType type)
    {
        GetInfo(type).inRegion = false;
    }

    /// <summary>
    /// The war's time is over once it is no longer open.
    /// </summary>
    public bool IsLeagueWarTimeEnd()
    {
        // This is also true for a war never reported, since its default entry is closed.
        return !GetInfo(LeagueActivityType.War).open;
    }

    public bool IsPurgatoryDay()
    {
        // The server's date is used, so the day follows the server, not the device.
        return UETimeUtil.GetServDateTime().DayOfWeek == PURGATORY_DAY;
    }
}
