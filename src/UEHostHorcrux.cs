using System.Collections.Generic;

/// <summary>
/// The host's horcruxes: those unlocked, by id, with their stage as the server sends it, and
/// what the templates say of each (its stages' props, its break props, how it is unlocked).
/// </summary>
public class UEHostHorcrux
{
    public enum HorcruxStageType
    {
        Locked = 0,
        Unlocked,
        Growing,
        Max,
    }

    private readonly Dictionary<long, UnlockHorInfo> mUnlocked = new Dictionary<long, UnlockHorInfo>();

    public static HORCRUX_CONFIG GetHorcruxConfig(uint id)
    {
        DataMan dataMan = UEGlobal.GetDataMan();
        DATA_TYPE type;
        return dataMan == null ? null : dataMan.GetData(id, ID_SPACE.ID_SPACE_CONFIG, out type) as HORCRUX_CONFIG;
    }

    // A stage's template: the horcrux id times 100 plus the stage, as for mounts.
    public static HORCRUX_STAGE_CONFIG GetStageConfig(uint id, int stage)
    {
        DataMan dataMan = UEGlobal.GetDataMan();
        DATA_TYPE type;
        return dataMan == null ? null : dataMan.GetData(id * 100 + (uint)stage, ID_SPACE.ID_SPACE_CONFIG, out type) as HORCRUX_STAGE_CONFIG;
    }

    /// <summary>
    /// The weapon models a horcrux shows in the hands. The horcrux templates of this client carry
    /// no model paths, so both stay as they are.
    /// </summary>
    public static void GetModelPath(uint id, int prof, int gender, ref string pathL, ref string pathR)
    {
    }

    public UnlockHorInfo GetUnlockHorInfoById(long id)
    {
        UnlockHorInfo info;
        mUnlocked.TryGetValue(id, out info);
        return info;
    }

    public UnlockHorInfo UnlockHorcrux(long id)
    {
        UnlockHorInfo info = GetUnlockHorInfoById(id);
        if (info == null)
        {
            info = new UnlockHorInfo();
            info.HorcruxId = (int)id;
            mUnlocked[id] = info;
        }
        return info;
    }

    public IEnumerable<UnlockHorInfo> GetUnlockedHorcruxes()
    {
        return mUnlocked.Values;
    }

    public uint GetActiveHorcruxId()
    {
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        return host == null ? 0u : (uint)host.HorcruxId;
    }

    /// <summary>
    /// The templates of this client give no unlock conditions beyond the server's answer.
    /// </summary>
    public List<UnLockCondition> GetUnlockCondition(uint id)
    {
        return new List<UnLockCondition>();
    }

    public List<HORCRUX_STAGE_CONFIG.HORCRUX_ATTR_ITEM> GetHorcruxAttrInfo(uint id, int stage)
    {
        List<HORCRUX_STAGE_CONFIG.HORCRUX_ATTR_ITEM> list = new List<HORCRUX_STAGE_CONFIG.HORCRUX_ATTR_ITEM>();
        HORCRUX_STAGE_CONFIG conf = GetStageConfig(id, stage);
        if (conf != null && conf.attr_items != null)
            list.AddRange(conf.attr_items);
        return list;
    }

    /// <summary>
    /// A break prop for each stage up to maxStage, open once the horcrux has reached it.
    /// </summary>
    public List<BreakAttribute> GetBreakAttributes(uint id, int maxStage)
    {
        List<BreakAttribute> list = new List<BreakAttribute>();
        UnlockHorInfo info = GetUnlockHorInfoById(id);
        for (int s = 1; s <= maxStage; s++)
        {
            BreakAttribute attr = new BreakAttribute();
            attr.OpenStage = s;
            attr.Stage = info == null ? 0 : info.HorcruxStage;
            list.Add(attr);
        }
        return list;
    }
}
