/*
 * Counts how long the game stays paused and closes the server session after 300 seconds.
 * BeginPause stamps the start time and starts a worker thread. The worker spins while it is still
 * the thread stored in mPauseTimerThread, and Release or a later BeginPause replaces that field so
 * the old worker stops. mState and mBeginTime are shared between the caller and the worker.
 */
using UnityEngine;
using System.Threading;
using LANRAREL;

public class UEPauseInfo 
{
    /// <summary>
    /// In seconds; compared as 300000 milliseconds.
    /// </summary>
    private const float MIN_NONE_FOUCS_REDUCE_TIME = 300f;

    private Thread mPauseTimerThread = null;
    private uint mBeginTime;

    private PAUSE_COUNT_STATE mState = PAUSE_COUNT_STATE.PAUSE_INIT;

	public UEPauseInfo()
	{
	}

    public void BeginPause()
    {
        mBeginTime = UETimeUtil.GetMilliSecond();
        mState = PAUSE_COUNT_STATE.BEGIN_PAUSE_TIMER;

        // The thread polls without sleeping until Release, the next BeginPause or the timeout ends
        // it: it runs only while it is the pause's thread.
        mPauseTimerThread = new Thread(CalocPauseTimeProc);
        mPauseTimerThread.Start();
    }

    private void CalocPauseTimeProc()
    {
        while (mPauseTimerThread == Thread.CurrentThread)
        {
            if (mState == PAUSE_COUNT_STATE.PAUSE_INIT || mState == PAUSE_COUNT_STATE.PAUSE_FINISHED)
                break;

            mState = PAUSE_COUNT_STATE.PAUSE_TIMING;
            uint beginTime = mBeginTime;
            uint nowTime = UETimeUtil.GetMilliSecond();          
            // Unsigned subtraction still gives the elapsed time across wraparound: begin
            // 4294967000 and now 200 give 496. The thread check is repeated so that a replaced
            // worker does not close the session.
            if ((float)(nowTime - beginTime) >= MIN_NONE_FOUCS_REDUCE_TIME * 1000 && mPauseTimerThread == Thread.CurrentThread) 
            {
                mState = PAUSE_COUNT_STATE.PAUSE_TIMER_OVER;             
                CloseSession();
                break;
            }
        }
    }

    public void Release()
    {
        mState = PAUSE_COUNT_STATE.PAUSE_INIT;
        if (mPauseTimerThread != null)
        {
            mPauseTimerThread = null;
        }
    }

    //关闭客户端和游戏服务器连接
    private void CloseSession()
    {
        if (mState != PAUSE_COUNT_STATE.PAUSE_TIMER_OVER)
            return;
        
        mState = PAUSE_COUNT_STATE.PAUSE_FINISHED;
        UESession session = UEGlobal.GetSession();
        if (session != null && LANRAREL.GLinkClient.LinkState.KEEPING == session.NetManager.linkState)
			session.Close();
	}
}
