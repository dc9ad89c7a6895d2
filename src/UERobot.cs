using UnityEngine;

/// <summary>
/// The host's auto fight: once started (by the player, or by a task until the task ends) it
/// fights around the place where it started, within its fight range when its position is fixed.
/// </summary>
public class UERobot
{
    public enum RobotSourceType
    {
        SOURCE_MANNUAL = 0,
        SOURCE_TASK,
    }

    public class RobotConfig
    {
        public bool bFixFightPos;
        public float fightRange = DEFAULT_FIGHT_RANGE;
    }

    public const float DEFAULT_FIGHT_RANGE = 15.0f;
    // Below this level the host cannot start the auto fight.
    public const int OPEN_LEVEL = 10;
    // The pause between two skills chosen by the robot.
    public const uint SKILL_INTERVAL = 500;

    private bool mRunning;
    private RobotSourceType mSource;
    private uint mTaskTID;
    private Vector3 mWorkPos;
    private RobotConfig mConfig = new RobotConfig();

    public UECounter _skillCnt = new UECounter();

    public UERobot()
    {
        _skillCnt.period = SKILL_INTERVAL;
    }

    public bool IsRunning()
    {
        return mRunning;
    }

    public bool IsSourceFromMannual()
    {
        return mSource == RobotSourceType.SOURCE_MANNUAL;
    }

    public RobotConfig GetConfig()
    {
        return mConfig;
    }

    public float GetCurFightRange()
    {
        return mConfig.fightRange;
    }

    public Vector3 GetWorkPos()
    {
        return mWorkPos;
    }

    public bool CanOpenRobot(bool showHint)
    {
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host == null || host.IsDead())
            return false;
        if (host.Level < OPEN_LEVEL)
        {
            if (showHint)
                UEGlobal.ShowNotify(UEGlobal.GetString("ROBOT_LEVEL_LOW"), DlgTipMan.MessageType.ERROR);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Starts or stops the auto fight; it works around where the host stands when it starts.
    /// </summary>
    public void SetRun(bool run, RobotSourceType source)
    {
        mRunning = run;
        mSource = source;
        if (run)
        {
            UEHostPlayer host = UEGlobal.GetHostPlayer();
            if (host != null)
                mWorkPos = host.GetPos();
            ResetCnt();
        }
        else
        {
            mTaskTID = 0;
        }
    }

    public void RunForTask(uint taskTID, bool run, RobotSourceType source)
    {
        SetRun(run, source);
        mTaskTID = run ? taskTID : 0;
    }

    /// <summary>
    /// A task the robot was started for has ended, so the robot stops.
    /// </summary>
    public void EndForTask(uint taskTID)
    {
        if (mRunning && mSource == RobotSourceType.SOURCE_TASK && mTaskTID == taskTID)
        {
            SetRun(false, RobotSourceType.SOURCE_TASK);
        }
    }

    public void ResetCnt()
    {
        _skillCnt.Reset();
    }

    public void Tick(uint deltime)
    {
        if (!mRunning)
            return;
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host != null && host.IsDead())
        {
            SetRun(false, mSource);
            return;
        }
        _skillCnt.IncCounter(deltime);
    }
}
