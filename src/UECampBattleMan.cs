using UnityEngine;

/// <summary>
/// The camp battle: the two camps, the host's camp, which camp other players are in (by the camp
/// bits of their faction), the camps' colours, names and icons, the map it is fought on and the
/// PVE award tiers.
/// </summary>
public class UECampBattleMan
{
    public enum CAMP_ENUM
    {
        NONE_CAMP = 0,
        CAMP_A = 1,
        CAMP_B = 2,
    }

    public enum CAMP_PVE_AWARD_STATE
    {
        NOT_REACH = 0,
        CAN_GET,
        GETTEN,
    }

    // The faction bits that put a player in camp A or B.
    public const uint CAMP_A_MASK = 0x40;
    public const uint CAMP_B_MASK = 0x80;
    public const int PVE_AWARD_LV_COUNT = 5;

    public CAMP_PVE_AWARD_STATE[] Pve_Award_State = new CAMP_PVE_AWARD_STATE[PVE_AWARD_LV_COUNT];

    public int RemainTime { get; private set; }

    public int GetPVEAwardLvCount()
    {
        return PVE_AWARD_LV_COUNT;
    }

    public static CAMP_ENUM GetHostPlayerCamp()
    {
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        return host == null ? CAMP_ENUM.NONE_CAMP : host.CampFaction;
    }

    public static void SetHostCamp(UEHostPlayer host, CAMP_ENUM camp)
    {
        if (host != null)
        {
            host.CampFaction = camp;
        }
        DlgCampBattleInfo info = UEGlobal.GetUIMan() == null ? null : UEGlobal.GetUIMan().GetDialog<DlgCampBattleInfo>();
        if (info != null)
        {
            info.RefreshCamp();
        }
    }

    public static CAMP_ENUM GetElsePlayerCamp(UEElsePlayer player)
    {
        if (player == null)
            return CAMP_ENUM.NONE_CAMP;
        if ((player.CampMask & CAMP_A_MASK) != 0)
            return CAMP_ENUM.CAMP_A;
        if ((player.CampMask & CAMP_B_MASK) != 0)
            return CAMP_ENUM.CAMP_B;
        return CAMP_ENUM.NONE_CAMP;
    }

    /// <summary>
    /// The host's own camp shows green, the other red, and no camp white.
    /// </summary>
    public static Color32 GetCampColor(CAMP_ENUM camp)
    {
        if (camp == CAMP_ENUM.NONE_CAMP)
            return UEUtility.GetObjectNameColor(UEUtility.OBJECT_NAME_COLOR.WHITE);
        return camp == GetHostPlayerCamp() ? UEUtility.GetObjectNameColor(UEUtility.OBJECT_NAME_COLOR.COMRADE) : UEUtility.GetObjectNameColor(UEUtility.OBJECT_NAME_COLOR.ENEMY);
    }

    public static string GetCampName(CAMP_ENUM camp)
    {
        return UEGlobal.GetString("CAMP_NAME_" + (int)camp);
    }

    public string GetTowerIcon(CAMP_ENUM camp, bool alive)
    {
        return string.Format("camp_tower_{0}{1}", (int)camp, alive ? string.Empty : "_broken");
    }

    public string GetStrongPointIcon(CAMP_ENUM camp)
    {
        return string.Format("camp_point_{0}", (int)camp);
    }

    public void OnGetLeagueActivityConfigRe(LANRAREL.GetLeagueActivityCfg_Re data)
    {
        RemainTime = data.remain_time;
    }

    /// <summary>
    /// The camp battle is fought on the map its league activity gives.
    /// </summary>
    public bool IsInCampBattleMap()
    {
        UEWorld world = UEGlobal.GetCurWorld();
        UELeagueActivityMan actMan = UEGlobal.GetLeagueActivityMan();
        if (world == null || actMan == null)
            return false;
        int mapId = actMan.GetInfo(UELeagueActivityMan.LeagueActivityType.LAT_CAMP_BATTLE).mapId;
        return mapId > 0 && world.InstanceID == mapId;
    }
}
