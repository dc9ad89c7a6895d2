/*
 * Tracks connection and device status for display. UELocalInfo averages reported ping samples,
 * stores the battery level, maps both to display states, formats the server clock as HH:mm and
 * ticks FPS info. Each Update during a game session folds pending ping samples into an average,
 * then ticks UEMinPingHint, which reads that average through Ping to decide when to show a
 * high-ping warning.
 */
using System;
using System.Collections.Generic;
using LANRAREL;
using LANRAREL.Rpcdata;
using UnityEngine;
using BelraVex;

public enum POWER_STATE
{
    GOOD,
    MIDDLE,
    LOW,
}

public enum PING_STATE
{
    GOOD,
    MIDDLE_GOOD,
    MIDDLE,
    MIDDLE_LOWER,
    LOW,
}

public struct UEPingInfo
{
    public float BeginTime;
    public float EndTime;
    /// <summary>
    /// The time difference is multiplied by 1000: BeginTime 1.50 and EndTime 1.62 give 120. A
    /// negative difference is clamped to 0.
    /// </summary>
    public float GetPing()
    {
        float ping = (EndTime - BeginTime) * 1000;
        if (ping < 0)
        {
            ping = 0;
        }
        return ping;
    }
}

/// <summary>
/// 当ping高于某一个值的的时候提示
/// </summary>
public class UEMinPingHint 
{
    public const int MIN_PING_COUNT = 10; //每10秒记录一次ping值

    private UELocalInfo mParent; //父类
    private UECounter mHintCounter; //显示对话信息计时器
    private UECounter mCountCounter; //计数计时器
    private PING_HINT_STATE mState; //提示状态
    private PING_COUNT_STATE mCountState; //计数状态

    public bool CanHint { get; set; }//是否能提示

    /// <summary>
    /// The count counter's period is 10*1000 and the hint counter's is 60*1000, both in the same
    /// units as the deltime passed to Tick.
    /// </summary>
    public UEMinPingHint(UELocalInfo info)
    {
        mParent = info;
        mCountState = PING_COUNT_STATE.NO_HINTING;
        mState = PING_HINT_STATE.NONE;
        mCountCounter = new UECounter();
        mCountCounter.period = 10 * 1000;
        mHintCounter = new UECounter();
        mHintCounter.period = 60 * 1000;
    }

    public void Tick(uint deltime)
    {
        // A ping of 250 or less resets only the count state and its counter; the hint counter
        // keeps its progress.
        if (mParent.Ping <= 250)
        {
            ReleaseCountState();
            return;
        }

        SetCountState(deltime);
        SetHintState(deltime);
    }

    /// <summary>
    /// 释放计数器
    /// </summary>
    private void ReleaseCountState()
    {
        mCountState = PING_COUNT_STATE.NO_HINTING;
        mCountCounter.Reset(false);
    }

    /// <summary>
    /// 设置计数状态
    /// </summary>
    /// <param name="time"></param>
    private void SetCountState(uint time)
    {
        // The state is COUNTING while the counter runs and becomes HINTING once IncCounter returns
        // true.
        if (mCountCounter.IncCounter(time))
        {
            mCountState = PING_COUNT_STATE.HINTING;
        }
        else
        {
            mCountState = PING_COUNT_STATE.COUNTING;
        }
    }

    private void SetHintState(uint time)
    {
        if (mCountState != PING_COUNT_STATE.HINTING)
        {
            return;
        }
        // The first warning fires as soon as HINTING is reached. mState never returns to NONE
        // here, so every later warning waits for the hint counter.
        if (mState == PING_HINT_STATE.NONE)
        {
            mState = PING_HINT_STATE.HINTED;
            HintMessage();
        }
        else
        {
            if (mHintCounter.IncCounter(time))
            {
                HintMessage();
            }
            else
            {
                return;
            }
        }

    }

    private void HintMessage()
    {
        // Both counters restart, so after a warning the ping must stay above 250 for a full count
        // period again.
        mCountCounter.Reset(false); 
        mHintCounter.Reset(false);
        UEGlobal.ShowNotify(UEGlobal.GetString("PING_HINT_TEXT"),DlgTipMan.MessageType.ERROR, false);
    }

    private void OnClickMessageBox(DlgMsgBox.MB_BUTTON whichBtn, System.Object info1 = null, System.Object info2 = null, System.Object info3 = null)
    {

    }

}


public class UELocalInfo
{
    // Member Variables
    public const int MIN_PING_COUNT = 10; //每10秒记录一次ping值
    /// <summary>
    /// Used by GeneralPing as the minimum number of pending samples before an average is taken.
    /// </summary>
    public const float PERIOD = 5f;

    private float mCounter; //计时器
    private float mPing; //局域网ping
    private UEMinPingHint mHint; //ping值过高的提示
    private UEFPSInfo mFPS;
    private List<float> mPingLst = new List<float>(); //ping值记录
    private float mPower = 1.0f; //电量
    private DateTime mLocalDateTime = new DateTime();
    private string mLocalDateTimeStr = string.Empty;
    private bool mCanCalocPing = true;
    /// <summary>
    /// Set whenever GeneralPing stores a new average; nothing in this class clears it.
    /// </summary>
    public bool Dirty { get; set; } //脏标记

    // Member Functions
    public UELocalInfo()
    {
        mHint = new UEMinPingHint(this);
        mFPS = new UEFPSInfo();
        mCanCalocPing = true;
    }

    internal float Ping
    {
        get { return mPing;}
    }

    //使用的网路类型
    public string GetWIFIText()
    {
        string key = string.Empty;
        if (IsWIFI())
        {
            key = "LOCAL_WIFI_TEXT";
        }
        else
        {
            key = "LOCAL_3GS_TEXT";
        }
        return UEGlobal.GetString(key);
    }

	//是否是wifi网络
	public bool IsWIFI()
	{
        // Only LAN reachability counts as Wi-Fi, so carrier data and no connection both get the 3G
        // text.
        if (Application.internetReachability ==  NetworkReachability.ReachableViaLocalAreaNetwork)
            return true;
		return false;
	}

    //可不可以计算ping值
    public void SetCalocPingState(bool can)
    {
        mCanCalocPing = can;
    }

    //添加ping值
    public void AddPing(float ping)
    {
        mPingLst.Add(ping);
    }

    //设置当前电量
    public void SetPower( string level )
    {
        // On a parse failure TryParse writes 0, which GetPowerPercent reports as LOW.
        float.TryParse(level, out mPower);
    }

    //得到当前电量百分比和当前电量状态
    public POWER_STATE GetPowerPercent(ref float power)
    {
        power = mPower; //保存当前电量百分数
        POWER_STATE power_state = POWER_STATE.GOOD;
        // Thresholds are inclusive: 0.7 is GOOD, 0.45 is MIDDLE, 0.29 is LOW.
        if ( mPower >= 0.7f )
        {
            power_state = POWER_STATE.GOOD;
        }
        else if ( mPower >= 0.3f )
        {
            power_state = POWER_STATE.MIDDLE;
        }
        else 
        {
            power_state = POWER_STATE.LOW;
        }
        return power_state;
    }

    //得到当前ping值给予的图片值
    //ping值范围：0~250;5种状态;100ms以下显示4个格子，100~150ms显示3格，150~200ms显示2.5格，200~250ms显示2格，250ms以上显示1.5格
    public PING_STATE GetPingPercent(ref float ping)
    {
        // Bounds are inclusive, and the out value is a display fraction rather than milliseconds:
        // an average of 180 gives 0.6 and MIDDLE, 251 gives 0.2 and LOW.
        if (mPing <= 100)
        {
            ping = 1.0f;
            return PING_STATE.GOOD;
        }
        if (mPing <= 150)
        {
            ping = 0.8f;
            return PING_STATE.MIDDLE_GOOD;
        }
        if (mPing <= 200)
        {
            ping = 0.6f;
            return PING_STATE.MIDDLE;
        }
        if (mPing <= 250)
        {
            ping = 0.4f;
            return PING_STATE.MIDDLE_LOWER;
        }
        ping = 0.2f;
        return PING_STATE.LOW;
    }

    // 一个时间段内的ping值
    protected void GeneralPing()
    {
        int count = mPingLst.Count;
        // Waits for at least 5 samples, then averages all pending ones and clears the list: 80,
        // 120, 100, 90 and 110 give 100.
        if (count < PERIOD)
        {
            return;
        }
        mPing = 0;
        for (int i = 0; i < count; i++ )
        {
            mPing += (float)mPingLst[i];
        }
        mPingLst.Clear();
        mPing /= count;
        Dirty = true;
    }

    /// <summary>
    /// 得到本地格式化的时间，但不包括时区设置
    /// </summary>
    /// <returns></returns>
    public string GetLocalTimeStr()
    {
        if (UEGlobal.GetGame() == null)
        {
            return string.Empty;
        }
        DateTime localTime = UEGlobal.GetGame().GetServLocalTime(); //得到服务端时间
        // The cached string is rebuilt only when the hour or minute differs from the last time
        // that was formatted.
        if (mLocalDateTime.Minute != localTime.Minute || mLocalDateTime.Hour != localTime.Hour)
        {
            mLocalDateTime = localTime;
            mLocalDateTimeStr = mLocalDateTime.ToString("HH:mm");
        }

        return mLocalDateTimeStr;
    }

    public void Update(uint deltime)
    {
        if (!UEGlobal.IsSessionGameState())
        {
            return;
        }

        // The ping average is updated before the hint ticks, so the hint reads this frame's
        // average.
        GeneralPing();
        mHint.Tick(deltime);
        //FPS
        if (mCanCalocPing)
        {
            mFPS.Tick(deltime);
        }
    }

    private void SendPingMsg()
    {
        if (!mCanCalocPing)
        {
            return;
        }
    }

}
