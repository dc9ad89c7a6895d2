using System.Collections.Generic;

/// <summary>
/// The host's fight power by part (equipment, servant, gem, skill, wing, mount), how it changed
/// since the last report, and where the fight power view was opened from.
/// </summary>
public class UEFightPowerMan
{
    public enum FPType
    {
        EQUIP = 0,
        SERVANT,
        GEM,
        SKILL,
        WING,
        MOUNT,
    }

    public enum OpenType
    {
        NONE = 0,
        REVIVE,
        DUNGEON,
        PKLOSEPVP,
        PKLOSE3V3,
    }

    public Dictionary<FPType, int> mFightPower = new Dictionary<FPType, int>();
    private Dictionary<FPType, int> mLastFightPower = new Dictionary<FPType, int>();

    public Dictionary<FPType, int> FPDifferList = new Dictionary<FPType, int>();
    public OpenType CurOpenType { get; private set; }
    public int OpenParam { get; private set; }
    public bool InCoolDown { get; private set; }

    /// <summary>
    /// Works out each part's change since the last report and keeps this report as the last.
    /// </summary>
    public void setFPDifferList()
    {
        FPDifferList.Clear();
        foreach (KeyValuePair<FPType, int> pair in mFightPower)
        {
            int last;
            mLastFightPower.TryGetValue(pair.Key, out last);
            if (pair.Value != last)
                FPDifferList[pair.Key] = pair.Value - last;
            mLastFightPower[pair.Key] = pair.Value;
        }
    }

    public void setOpenType(OpenType type, int param = 0)
    {
        CurOpenType = type;
        OpenParam = param;
    }

    public void SetCoolDownFightPower()
    {
        InCoolDown = true;
    }
}
