using UnityEngine;

/// <summary>
/// Questions about players and the host: where the host is (kind of dungeon or map), his
/// experience and fatigue, and the names and models of the professions.
/// </summary>
public class UEPlayerUtil
{
    // Fatigue levels start at these values.
    private static readonly int[] sFatigueLevels = new int[] { 0, 100, 200, 300 };

    public static UEDungeon.DUNGEON_TYPE GetHostDungeonType()
    {
        UEDungeon dungeon = UEGlobal.GetDungeon();
        return dungeon == null ? UEDungeon.DUNGEON_TYPE.PUBLIC : dungeon.GetDungeonType();
    }

    /// <summary>
    /// In a dungeon of any kind other than the public world, the maze maps and a home.
    /// </summary>
    public static bool IsHostInInstance()
    {
        switch (GetHostDungeonType())
        {
            case UEDungeon.DUNGEON_TYPE.PUBLIC:
            case UEDungeon.DUNGEON_TYPE.MAZE:
            case UEDungeon.DUNGEON_TYPE.APOCALYPSE_MAZE:
            case UEDungeon.DUNGEON_TYPE.HOME_HOUSE:
                return false;
        }
        return true;
    }

    public static bool IsHostInNewbieInstance()
    {
        return GetHostDungeonType() == UEDungeon.DUNGEON_TYPE.NEWBIE;
    }

    public static bool IsHostInPVPInstance()
    {
        switch (GetHostDungeonType())
        {
            case UEDungeon.DUNGEON_TYPE.PVP:
            case UEDungeon.DUNGEON_TYPE.ARENA3V3:
            case UEDungeon.DUNGEON_TYPE.BATTLE:
            case UEDungeon.DUNGEON_TYPE.CHAOS_WAR:
            case UEDungeon.DUNGEON_TYPE.BLOODARENA:
                return true;
        }
        return false;
    }

    public static bool IsHostInPVEInstance()
    {
        return IsHostInInstance() && !IsHostInPVPInstance();
    }

    public static bool IsHostInChaosMazeMap()
    {
        UEDungeon.DUNGEON_TYPE type = GetHostDungeonType();
        return type == UEDungeon.DUNGEON_TYPE.MAZE || type == UEDungeon.DUNGEON_TYPE.APOCALYPSE_MAZE;
    }

    public static bool IsHostInChaosMazePvPMap()
    {
        return GetHostDungeonType() == UEDungeon.DUNGEON_TYPE.APOCALYPSE_MAZE;
    }

    public static bool IsHostInChaosMazePvEMap()
    {
        return GetHostDungeonType() == UEDungeon.DUNGEON_TYPE.MAZE;
    }

    /// <summary>
    /// A maze map is one whose world is a maze dungeon's instance.
    /// </summary>
    public static bool IsChaosMazeMapId(int instanceID)
    {
        DYNAMIC_INSTANCE_CONFIG conf = GetInstanceConfig(instanceID);
        return conf != null && (conf.type == (int)UEDungeon.DUNGEON_TYPE.MAZE || conf.type == (int)UEDungeon.DUNGEON_TYPE.APOCALYPSE_MAZE);
    }

    public static bool IsDungeonInstanceId(int instanceID)
    {
        return GetInstanceConfig(instanceID) != null;
    }

    /// <summary>
    /// Leaving for a dungeon world drops the team platform's registrations.
    /// </summary>
    public static bool IsSpecialMapNeedToClearPlatformInfoOnJumpTo(int instanceID)
    {
        return IsDungeonInstanceId(instanceID);
    }

    public static bool IsHostInSpecialMapForbidShowTaskFinish()
    {
        return IsHostInPVPInstance() || IsHostInChaosMazeMap();
    }

    /// <summary>
    /// The dungeon config whose template id is the world's instance id.
    /// </summary>
    private static DYNAMIC_INSTANCE_CONFIG GetInstanceConfig(int instanceID)
    {
        DataMan dataMan = UEGlobal.GetDataMan();
        if (dataMan == null || instanceID <= 0)
            return null;
        DATA_TYPE type;
        return dataMan.GetData((uint)instanceID, ID_SPACE.ID_SPACE_CONFIG, out type) as DYNAMIC_INSTANCE_CONFIG;
    }

    /// <summary>
    /// The league war region is the line its world gives for the war.
    /// </summary>
    public static bool IsHostInLeagueWarRegion()
    {
        UEWorld world = UEGlobal.GetCurWorld();
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        return world != null && host != null && world.InstInfo != null && world.InstInfo.leagueWarLine > 0 && host.IsInLeagueWarState();
    }

    /// <summary>
    /// Entering or leaving a league war area tells the host which league war tasks he may take.
    /// </summary>
    public static void CheckCanReceiveLeagueWarTask()
    {
        UEHostTask task = UEGlobal.GetHostTaskMan();
        if (task != null)
        {
            task.ResetTraceTask();
        }
    }

    /// <summary>
    /// The host's experience in his level and what the level needs.
    /// </summary>
    public static void GetExp(out long nowExp, out long maxExp)
    {
        nowExp = 0;
        maxExp = 0;
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        DataMan dataMan = UEGlobal.GetDataMan();
        if (host == null)
            return;
        nowExp = host.ExtProp.exp;
        if (dataMan == null)
            return;
        DATA_TYPE type;
        PLAYER_LEVELEXP_CONFIG conf = dataMan.GetData(UEDataUtil.PLAYER_LEVELEXP_CONFIG_ID, ID_SPACE.ID_SPACE_CONFIG, out type) as PLAYER_LEVELEXP_CONFIG;
        if (conf != null && conf.player_levels != null && host.Level >= 0 && host.Level < conf.player_levels.Length)
        {
            maxExp = conf.player_levels[host.Level].need_exp;
        }
    }

    public static int GetFatigueLevel(int fatigue)
    {
        int level = 0;
        for (int i = 0; i < sFatigueLevels.Length; i++)
        {
            if (fatigue >= sFatigueLevels[i])
                level = i;
        }
        return level;
    }

    public static string GetProfessionName(int profession)
    {
        return UEGlobal.GetString("PROFESSION_NAME_" + profession);
    }

    /// <summary>
    /// Each profession has two branches; the real branch numbers them across professions.
    /// </summary>
    public static int GetProfRealBranch(int profession, int branch)
    {
        return profession * 2 + branch;
    }

    public static string GetPlayerModelPath(int gender, int profession)
    {
        return string.Format("Model&Player&prof{0}_{1}&prof{0}_{1}.mod", profession, gender);
    }

    /// <summary>
    /// Puts the weapon's enhance effect on it: the setting's bound effect, made anew in effect
    /// with the other weapon's effect left as it is.
    /// </summary>
    public static void HandelWeaponEnhanceData(GameObject weapon, int profession, Texture effectTex, Texture distortTex, UEWeaponEnhanceConf.SingleWeaponEhance setting, int effectLv, ref BelraVex.UEEffect effect, ref BelraVex.UEEffect otherEffect)
    {
        if (effect != null)
        {
            effect.Destroy();
            effect = null;
        }
        if (weapon == null || setting == null || string.IsNullOrEmpty(setting.bindEffectName))
            return;
        BelraVex.EffectParam param = new BelraVex.EffectParam();
        param.Name = setting.bindEffectName;
        param.BindTransform = weapon.transform;
        param.CanRelease = false;
        effect = UEGlobal.AddSceneEffect(param);
    }
}
