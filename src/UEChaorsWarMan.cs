using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The chaos war: the kills seen in it, the safe area the scene says is held, today's common
/// award count per war and the result waiting to be shown.
/// </summary>
public class UEChaorsWarMan
{
    // The line drawn to show the safe area, shared while a chaos war scene is loaded.
    private static LineRenderer sLineRender;

    private List<UEGSS2CChaosWarInfo> mKillInfos = new List<UEGSS2CChaosWarInfo>();
    private List<UEGSS2CBattleKillInfo> mBattleKillInfos = new List<UEGSS2CBattleKillInfo>();
    private Dictionary<uint, int> mTodayCommonAward = new Dictionary<uint, int>();

    public bool startResultDelay;
    public UEGSS2CChaosWarResult gsChaosWar;

    public int SaveArea { get; private set; }
    public int HostKillCount { get; private set; }

    public static void DestorylineRender()
    {
        if (sLineRender != null)
        {
            Object.Destroy(sLineRender.gameObject);
            sLineRender = null;
        }
    }

    /// <summary>
    /// Keeps a kill; one whose victim is not the host counts as the host's side's kill.
    /// </summary>
    public void AddInfo(UEGSS2CChaosWarInfo info, bool victimIsOther)
    {
        mKillInfos.Add(info);
        if (victimIsOther)
            HostKillCount++;
    }

    /// <summary>
    /// A kill in a battle is shown with the war's kills.
    /// </summary>
    public void AddInfo(UEGSS2CBattleKillInfo info, bool victimIsOther)
    {
        mBattleKillInfos.Add(info);
        if (victimIsOther)
            HostKillCount++;
    }

    public void SetSaveArean(int area)
    {
        SaveArea = area;
    }

    public void SetTodayCommonAward(uint warTid, int count)
    {
        mTodayCommonAward[warTid] = count;
    }

    public ICollection<uint> GetTodayCommonAwardWars()
    {
        return mTodayCommonAward.Keys;
    }

    public int GetTodayCommonAward(uint warTid)
    {
        int count;
        return mTodayCommonAward.TryGetValue(warTid, out count) ? count : 0;
    }
}
