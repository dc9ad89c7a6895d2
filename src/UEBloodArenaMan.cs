using System.Collections.Generic;

/// <summary>
/// The blood arena: the kills seen in it, the pass data of its stages and the match waiting for
/// an answer.
/// </summary>
public class UEBloodArenaMan
{
    // The blood arena's config id.
    public const uint BLOOD_ARENA_CONFIG_ID = 1;

    private static UEGSS2CBloodArenaPASSDATA sPassData;

    private List<UEGSS2CBloodArenaKillInfo> mKillInfos = new List<UEGSS2CBloodArenaKillInfo>();

    public LANRAREL.PlatformTeamInvite MatchOkInfo { get; set; }

    public static BLOOD_ARENA_CONFIG GetBloodArenaConfig()
    {
        DataMan dataMan = UEGlobal.GetDataMan();
        if (dataMan == null)
            return null;
        DATA_TYPE type;
        return dataMan.GetData(BLOOD_ARENA_CONFIG_ID, ID_SPACE.ID_SPACE_CONFIG, out type) as BLOOD_ARENA_CONFIG;
    }

    public static void UpdatePassData(UEGSS2CBloodArenaPASSDATA data)
    {
        sPassData = data;
    }

    public bool IsInBloodArenaInstance()
    {
        return UEPlayerUtil.GetHostDungeonType() == UEDungeon.DUNGEON_TYPE.BLOODARENA;
    }

    public void AddInfo(UEGSS2CBloodArenaKillInfo info)
    {
        mKillInfos.Add(info);
    }

    public List<UEGSS2CBloodArenaKillInfo> GetKillInfos()
    {
        return mKillInfos;
    }

    public void ClearAllInfo()
    {
        mKillInfos.Clear();
        MatchOkInfo = null;
    }
}
