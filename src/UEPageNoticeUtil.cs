/*
 * Decides whether the promo page notice pops up, using two saved settings: the CanShowPageNotice
 * flag and the server timestamp LastShowPageNoticeTime. SetCanShowPageNotice writes both and saves
 * them. IsAlwaysPopPageNotice returns true when the flag is set or when the stored time is not on
 * the same day as the current server time, and in the second case it restores the flag to true.
 */
using UnityEngine;
using BelraVex;

public class UEPageNoticeUtil
{
    public UEPageNoticeUtil()
    {

    }

    /// <summary>
    /// 游戏宣传页是否一直弹出直到关闭,如果超过一天,恢复成一直弹出
    /// </summary>
    /// <returns>是否默认显示公告</returns>
    public static bool IsAlwaysPopPageNotice()
    {
        if (UEGlobal.GetGame() == null)
        {
            return false;
        }
        int lastHideTime;
        // With no config, the flag reads false and the timestamp reads 0.
        bool isAlwaysShow = GetCanShowPageNotice(out lastHideTime);
        int curTime = UEGlobal.GetGame().GetCurServStampTime();
        bool sameDay = UETimeUtil.InSameDay(lastHideTime, curTime);
        UELogMan.LogMsg("IsAlwaysPopPageNotice: lasthide time: " + lastHideTime + " currtime: " + curTime);
        // Restoring also stamps the current time, so later calls that day see the same day and
        // rely on the restored flag.
        if (!sameDay)
        {
            //不在同一天,恢复默认
            SetCanShowPageNotice(true);
        }
        return !sameDay ||isAlwaysShow  ;
    }

    public static void SetCanShowPageNotice(bool isAlways)
    {
        UEGame game = UEGlobal.GetGame();
        UEConfig cfgInfo = UEGlobal.GetConfig();
        if (game == null || cfgInfo == null)
            return;
        cfgInfo.GameSet.CanShowPageNotice = isAlways;
        // The timestamp is refreshed on every call, whether the flag is set true or false.
        cfgInfo.GameSet.LastShowPageNoticeTime = game.GetCurServStampTime();
        cfgInfo.SaveGameConfigs();
    }

    public static bool GetCanShowPageNotice(out int  servStamp)
    {
        UEConfig cfgInfo = UEGlobal.GetConfig();
        if (cfgInfo == null)
        {
            servStamp = 0;
            return false;
        }
        servStamp = cfgInfo.GameSet.LastShowPageNoticeTime;
        return cfgInfo.GameSet.CanShowPageNotice;
    }
}
