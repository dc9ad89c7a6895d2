/*
 * Schedules platform local notifications from the LocalNotify XML config, turning configured times
 * into UTC DateTimes from server time and the game's time-zone bias. A lazily created singleton
 * keeps role creation times by player id. AddFirstLoginNotify reads those times, so the current
 * character must be recorded through AddRoleCreateTimeInfo before RegistLocalNotifies runs. Both
 * registering and clearing do nothing when local notifications are disabled for the district.
 */
using System;
using System.Collections.Generic;
using LANRAREL;
using LANRAREL.Rpcdata;
using UnityEngine;
using BelraVex;


/// <summary>
/// 本地任务开始时间<增删改查>
/// </summary>
public  class UELocalNotify
{
    private static UELocalNotify mInstance;

    public UELocalNotify()
    {

    }

    public static UELocalNotify Get()
    {
        if (mInstance == null)
        {
            mInstance = new UELocalNotify();
        }
        return mInstance;
    }

    public struct ROLE_CREATE_TIME
    {
        public string Name;
        public int CreateTime;
    }
    /// <summary>
    /// Keyed by role id. The first entry for an id wins, and ids failing IsPlayerID or entries with
    /// empty names are never stored.
    /// </summary>
    private Dictionary<long,ROLE_CREATE_TIME> mDictRoleCreateTime = new Dictionary<long,ROLE_CREATE_TIME>();
    public void ClearRoleTimeInfo()
    {
        mDictRoleCreateTime.Clear();
    }

    public void AddRoleCreateTimeInfo(long id,string name, int time)
    {
        if ( !UENetDef.IsPlayerID(id) || string.IsNullOrEmpty(name) )
        {
            return;
        }

        if (mDictRoleCreateTime.ContainsKey(id))
        {
            return;
        }
        ROLE_CREATE_TIME tmp;
        tmp = new ROLE_CREATE_TIME();
        tmp.Name = name;
        tmp.CreateTime = time;

        mDictRoleCreateTime.Add(id, tmp);
    }

    //删除所有的本地消息
    public void ClearAllNotifies()
    {
        if (!UEDistrictConf.IsEnableLocalNotify())
            return;

        UEPlatform.UEPlatformUtil.Get().CancelLocalNotify();
    }

    //注册本地消息
    public void RegistLocalNotifies()
    {
        if (!UEDistrictConf.IsEnableLocalNotify())
            return;

        // Scheduling is computed from server time, so nothing is registered until the game has
        // synced it.
        if (UEGlobal.GetGame()==null || !UEGlobal.GetGame().SyncedServerTime)
        {
            return;
        }

        //得到本地消息配置文件内容
        UELocalNotifyConf localConfig = UEXmlConfigMan.GetInstance().GetConfig<UELocalNotifyConf>(UEXmlConfigMan.ConfigType.LocalNotify);
        if (localConfig == null)
        {
            return;
        }

        //添加每日固定时间消息
        for( int i=0; i<localConfig.LstDayRepeatNotify.Count; i++)
        {
            AddDayRepeatNotify( localConfig.LstDayRepeatNotify[i]);
        }

        //添加固定日期消息
        for (int i = 0; i < localConfig.LstFixDateNotify.Count; i++)
        {
            AddFixDateNotify(localConfig.LstFixDateNotify[i], false);
        }

        for (int i = 0; i < localConfig.LstFirstLoginNotify.Count; i++)
        {
            AddFirstLoginNotify(localConfig.LstFirstLoginNotify[i]);
        }
    }


    //添加每日固定时间的推送
    public void AddDayRepeatNotify(UELocalNotifyConf.DayRepeatNotify notify)
    {
        if (notify == null)
            return;

        //得到服务器当前时间,但utc时间
        DateTime serverTime = UETimeUtil.MakeTime(UEGlobal.GetGame().GetServGMTTime(), DateTimeKind.Utc);

        //制作用于唤醒手机通知的日期
        DateTime nextNotifyDate = new DateTime(2000, 1, 1, notify.Hour, notify.Minute, notify.Second, DateTimeKind.Utc);

        //加上时区偏移
        TimeSpan ts = new TimeSpan(UEGlobal.GetGame().TimeZonebias * TimeSpan.TicksPerMinute); //主要时利用分钟拆分TimeSpan
        nextNotifyDate += ts;

        //得到下次通知日期
        DateTime lastDate = new DateTime(serverTime.Year, serverTime.Month, serverTime.Day, nextNotifyDate.Hour, nextNotifyDate.Minute, nextNotifyDate.Second, DateTimeKind.Utc);
        // If that clock time today is not later than the server time, the notification moves to
        // the next day: at 13:00 UTC, 12:00 becomes tomorrow's 12:00. It is registered as
        // repeating.
        if( lastDate <= serverTime ) //今天的推送时间已经过去了
        {
            ts = new TimeSpan(TimeSpan.TicksPerDay);
            lastDate = lastDate + ts;
        }

        //编辑新的本地通知
        UEPlatform.UEPlatformUtil.Get().LocalNotify(notify.Content, lastDate, true);
    }

    //添加指定日期的本地通知消息
    public void AddFixDateNotify(UELocalNotifyConf.FixDateNotify notify,bool dayrepeat=false)
    {
        if (notify == null)
            return;

        //得到服务器当前时间,但utc时间
        DateTime serverTime = UETimeUtil.MakeTime(UEGlobal.GetGame().GetServGMTTime(), DateTimeKind.Utc);

        //加上时区偏移
        TimeSpan ts = new TimeSpan(UEGlobal.GetGame().TimeZonebias * TimeSpan.TicksPerMinute); //主要时利用分钟拆分TimeSpan
        // The configured date is shifted by the bias. A result at or before server time is
        // skipped, and the notification does not repeat.
        DateTime lastDate = notify.Date + ts;
        if (lastDate <= serverTime)
        {
            return;
        }

        //编辑新的本地通知
        UEPlatform.UEPlatformUtil.Get().LocalNotify(notify.Content, lastDate, false);
    }

    //添加建号后首次登录的本地通知消息
    public void AddFirstLoginNotify(UELocalNotifyConf.FirstLoginNotify notify)
    {
        UELogMan.LogMsg("AddFirstLoginNotify Called!", LoggerFile.LF_DEFAULT);
        if (notify == null)
        {
            UELogMan.LogMsg("AddFirstLoginNotify notify is null!", LoggerFile.LF_DEFAULT);
            return;
        }

        // A missing session and a zero character id both stop the method.
        long curRole = UEGlobal.GetSession() == null ? 0 : UEGlobal.GetSession().CharacterID;

        if (curRole == 0)
        {
            UELogMan.LogMsg("AddFirstLoginNotify currole is null!",LoggerFile.LF_DEFAULT);
            return;
        }

        foreach (var item in mDictRoleCreateTime)
        {
            // Keys are unique, so at most one entry matches the current role.
            if ( curRole != item.Key )
            {
                continue;
            }

            string roleName = item.Value.Name;
            DateTime createDateTime = UETimeUtil.MakeTime(item.Value.CreateTime, DateTimeKind.Utc);
            UELogMan.LogMsg(string.Format("CurRoleCreateInfo id:{0} utc_date:{1}", curRole, createDateTime.ToString()), LoggerFile.LF_DEFAULT);
            //得到下次通知时间
            DateTime nextNotifyDate = new DateTime(2000, 1, 1, notify.DayBeginHour, notify.DayBeginMinute, 0, DateTimeKind.Utc);
            //加上时区偏移
            TimeSpan ts = new TimeSpan(UEGlobal.GetGame().TimeZonebias * TimeSpan.TicksPerMinute); //主要时利用分钟拆分TimeSpan
            nextNotifyDate += ts;

            // The shifted day-begin time is placed on the creation date. If that is earlier than
            // the creation time, it moves to the next day: created at 15:00 with a 12:00 start
            // gives the next day's 12:00, and OffsetSeconds of 86400 then makes it the day after
            // at 12:00.
            DateTime lastDate = new DateTime(createDateTime.Year, createDateTime.Month, createDateTime.Day, nextNotifyDate.Hour, nextNotifyDate.Minute, nextNotifyDate.Second, DateTimeKind.Utc);
            if ( lastDate < createDateTime ) //建号时，昨天的推送时间已经过去了，则指定为今天
            {
                ts = new TimeSpan(TimeSpan.TicksPerDay);
                lastDate = lastDate + ts;
            }

            ts = new TimeSpan(notify.OffsetSeconds * TimeSpan.TicksPerSecond);
            DateTime curRoleNotify = lastDate + ts; //程序中时间为utc时间
            UELogMan.LogMsg(string.Format("CurRoleNotify utc_date:{0}", curRoleNotify.ToString()), LoggerFile.LF_DEFAULT); 
            //如果当前时间过了目标时间，不进行推送
            if (curRoleNotify < DateTime.UtcNow) 
            {
                continue;
            }
            //编辑新的本地通知
            UEPlatform.UEPlatformUtil.Get().LocalNotify(string.Format(notify.Content, roleName), curRoleNotify, false);
        }
    }
}
