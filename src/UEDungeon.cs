using System.Collections.Generic;

/// <summary>
/// The dungeon the host is in (its template, kind, count-down and deaths), his dungeon records
/// (grades, entry and reset counts, tower layers) and his queue of dungeons to match.
/// </summary>
public class UEDungeon
{
    public enum DUNGEON_TYPE
    {
        PUBLIC = 0,
        SINGLE,
        TEAM,
        NEWBIE,
        TASK,
        LEAGUE,
        PVP,
        ARENA3V3,
        BATTLE,
        TOWER,
        MAZE,
        APOCALYPSE_MAZE,
        CHAOS_WAR,
        BLOODARENA,
        PLAYER_TRANSFORM,
        PLAYERTRANSFORM = PLAYER_TRANSFORM,
        HOME_HOUSE,
    }

    public enum DUNGEON_GRADE
    {
        NONE = 0,
        ONE_STAR,
        TWO_STAR,
        THREE_STAR,
    }

    public enum DUNGEON_TOWER_MODE
    {
        Normal = 0,
        Challenge,
    }

    // The cash a reset costs grows by this for each reset made that day, per grade.
    public const long RESET_PRICE_STEP = 10;
    // A tower layer passed gives this much more experience, in hundredths.
    public const int TOWER_EXP_ADD_PER_LAYER = 1;

    private DUNGEON_TYPE mType = DUNGEON_TYPE.PUBLIC;
    private Dictionary<int, int> mResetTimes = new Dictionary<int, int>();
    private Dictionary<DUNGEON_TOWER_MODE, int> mTowerLayers = new Dictionary<DUNGEON_TOWER_MODE, int>();
    private List<uint> mAutoMatchList = new List<uint>();

    public uint CurTemplID { get; private set; }
    public uint CountDownTime { get; set; }
    public float UsedTime { get; set; }
    public uint DyingTimes { get; set; }
    public int RealDamageRatio { get; set; }
    public bool InNonPlayerWorld { get; private set; }
    public bool ShowTowerResultPending { get; private set; }
    public bool is_dyingTween_First_Play = true;
    public bool is_FastTween_First_Play = true;

    public UEGSS2CPlayerInstanceTimesData TimesData { get; private set; }
    public UEGSS2CInstanceBattleInfo BattleResultDPSInfo { get; private set; }
    public UEGSS2CTowerRe TowerInfo { get; private set; }
    public UEGSS2CTowerLayerRe TowerResult { get; private set; }
    public UEGSS2CInstanceGrade TowerHostRecord { get; private set; }

    public DUNGEON_TYPE GetDungeonType()
    {
        return mType;
    }

    /// <summary>
    /// A world status gives the dungeon template in param1; 0 is a public world.
    /// </summary>
    public void OnEnterDungeon(int param1, int param2, int param3, int param4, bool nonPlayer)
    {
        InNonPlayerWorld = nonPlayer;
        CurTemplID = param1 > 0 ? (uint)param1 : 0;
        mType = DUNGEON_TYPE.PUBLIC;
        DyingTimes = 0;
        UsedTime = 0;
        is_dyingTween_First_Play = true;
        is_FastTween_First_Play = true;
        DYNAMIC_INSTANCE_CONFIG conf = GetConfig(CurTemplID);
        if (conf != null)
        {
            mType = (DUNGEON_TYPE)conf.type;
            CountDownTime = (uint)conf.last_seconds;
        }
    }

    /// <summary>
    /// The time used in a dungeon runs from its entry.
    /// </summary>
    public void Tick(uint deltime)
    {
        if (CurTemplID != 0)
        {
            UsedTime += deltime * 0.001f;
        }
    }

    public void OnEnterWorld()
    {
        ShowTowerResultPending = false;
    }

    public void EndDungeon()
    {
        CountDownTime = 0;
    }

    private static DYNAMIC_INSTANCE_CONFIG GetConfig(uint tid)
    {
        DataMan dataMan = UEGlobal.GetDataMan();
        if (tid == 0 || dataMan == null)
            return null;
        DATA_TYPE type;
        return dataMan.GetData(tid, ID_SPACE.ID_SPACE_CONFIG, out type) as DYNAMIC_INSTANCE_CONFIG;
    }

    /// <summary>
    /// The dungeon's count-down restarts from its configured length.
    /// </summary>
    public void SetCounterInfo(bool start, uint tid)
    {
        DYNAMIC_INSTANCE_CONFIG conf = GetConfig(tid);
        CountDownTime = (start && conf != null) ? (uint)conf.last_seconds : 0;
    }

    public void SetInstanceStarMap(UEGSS2CPlayerInstanceGradesData cmd)
    {
    }

    public void OnDataReceived(UEGSS2CPlayerInstanceTimesData cmd)
    {
        TimesData = cmd;
    }

    public void SetBattleResultDPSInfo(UEGSS2CInstanceBattleInfo cmd)
    {
        BattleResultDPSInfo = cmd;
    }

    public void OnTowerInfoRe(UEGSS2CTowerRe cmd)
    {
        TowerInfo = cmd;
    }

    public void ShowTowerResult(UEGSS2CTowerLayerRe cmd)
    {
        TowerResult = cmd;
        ShowTowerResultPending = false;
    }

    public void SetShowTowerResult()
    {
        ShowTowerResultPending = true;
    }

    public void SaveTowerHostRecord(int usedTime, UEGSS2CInstanceGrade cmd)
    {
        UsedTime = usedTime;
        TowerHostRecord = cmd;
    }

    public UEGSS2CBuyTowerChallengeTimeRe TowerTicketRe { get; private set; }
    public UEGSS2CInstanceItemDrop LastItemDrop { get; private set; }

    public void OnBuyTowerTicketRe(UEGSS2CBuyTowerChallengeTimeRe cmd)
    {
        TowerTicketRe = cmd;
    }

    public void OnDropItemInfo(UEGSS2CInstanceItemDrop cmd)
    {
        LastItemDrop = cmd;
    }

    /// <summary>
    /// The highest tower layer passed in mode; layer 0 always counts as passed.
    /// </summary>
    public bool CheckPassTowerLayer(int layer, DUNGEON_TOWER_MODE mode)
    {
        int passed;
        mTowerLayers.TryGetValue(mode, out passed);
        return layer <= passed;
    }

    public int GetTowerLayer(DUNGEON_TOWER_MODE mode)
    {
        int passed;
        mTowerLayers.TryGetValue(mode, out passed);
        return passed;
    }

    public int GetHundredTowerExpAdd()
    {
        int passed;
        mTowerLayers.TryGetValue(DUNGEON_TOWER_MODE.Normal, out passed);
        return passed * TOWER_EXP_ADD_PER_LAYER;
    }

    public int GetDifficultyResetTime(int difficulty)
    {
        int times;
        return mResetTimes.TryGetValue(difficulty, out times) ? times : 0;
    }

    /// <summary>
    /// The cash of the times-th reset of a dungeon of grade.
    /// </summary>
    public long GetResetPrice(DUNGEON_GRADE grade, int times)
    {
        return RESET_PRICE_STEP * ((int)grade + 1) * times;
    }

    /// <summary>
    /// A dungeon can be reset once its entries are used up, for the price of its next reset; with
    /// showHint the host is told when he lacks it.
    /// </summary>
    public bool CheckDungeonReset(uint tid, bool showHint)
    {
        DYNAMIC_INSTANCE_CONFIG conf = GetConfig(tid);
        if (conf == null)
            return false;
        UEHostTreasure treasure = UEGlobal.GetHostTreasure();
        return treasure != null && treasure.CheckMoney(GetResetPrice((DUNGEON_GRADE)conf.difficulty, GetDifficultyResetTime(conf.difficulty) + 1), showHint);
    }

    public DungeonResult CheckRegister(uint tid, bool checkLevel, bool showHint)
    {
        if (mType != DUNGEON_TYPE.PUBLIC)
        {
            if (showHint)
                UEGlobal.ShowNotify(UEGlobal.GetString("DUNGEON_ERRO_IN_DUNGEON"), DlgTipMan.MessageType.ERROR);
            return DungeonResult.IN_DUNGEON;
        }
        return DungeonResult.SUCCESS;
    }

    public string GetNameWithDiffculty(DYNAMIC_INSTANCE_CONFIG conf)
    {
        if (conf == null)
            return string.Empty;
        return string.Format(UEGlobal.GetString("DUNGEON_NAME_DIFFICULTY"), conf.name, UEGlobal.GetString("DUNGEON_DIFFICULTY_" + conf.difficulty));
    }

    public void ReduceAutoMathDungeon(uint tid)
    {
        mAutoMatchList.Remove(tid);
    }

    /// <summary>
    /// Registers for the first dungeon left in the match queue.
    /// </summary>
    public void AutoMatchDungeon()
    {
        if (mAutoMatchList.Count == 0)
            return;
        UETeamDungeonMan man = UEGlobal.GetTeamDungeonMan();
        if (man != null)
        {
            man.DoRegister(mAutoMatchList[0], 0);
        }
    }
}
