/// <summary>
/// Looking at another player (observing): the player looked at, and the parts of its data as
/// they come - equipment, extended props, its looks, its fight value. The observe dialog opens
/// once all have come.
/// </summary>
public class UEObserveMan
{
    public const int EQUIP_NUM = (int)EquipmentSolt.ES_MAX;

    private static UEObserveMan sInstance;

    public static UEObserveMan Get()
    {
        if (sInstance == null)
            sInstance = new UEObserveMan();
        return sInstance;
    }

    public long ObservePlayerId;
    public string Name;
    public UEIvtrItem[] _ivtrItems = new UEIvtrItem[EQUIP_NUM];
    public DemoPlayerInfo Demoinfo = new DemoPlayerInfo();
    public UEHostDef.HostProp ExtProp;
    public int MaxHP;

    public bool isGetIvtr;
    public bool isGetExtProp;
    public bool isGetDemoInfo;
    public bool isGetFightValue;

    public UEGSS2CPlayerExtProp ExtPropCmd { get; private set; }
    public UEGSS2CPlayerInfoForObserve ObserveInfoCmd { get; private set; }
    public UEGSS2CSendDetailFightValue FightValueCmd { get; private set; }

    /// <summary>
    /// A new look begins: what came for the last one is dropped.
    /// </summary>
    public void Begin(long roleId, string name)
    {
        ObservePlayerId = roleId;
        Name = name;
        for (int i = 0; i < _ivtrItems.Length; i++)
            _ivtrItems[i] = null;
        Demoinfo = new DemoPlayerInfo();
        ExtProp = null;
        MaxHP = 0;
        isGetIvtr = isGetExtProp = isGetDemoInfo = isGetFightValue = false;
    }

    public void setExtPropInfo(UEGSS2CPlayerExtProp cmd)
    {
        ExtPropCmd = cmd;
        isGetExtProp = true;
    }

    public void setDemoPlayerInfo(UEGSS2CPlayerInfoForObserve cmd)
    {
        ObserveInfoCmd = cmd;
        isGetDemoInfo = true;
    }

    public void setFightValue(UEGSS2CSendDetailFightValue cmd)
    {
        FightValueCmd = cmd;
        isGetFightValue = true;
    }

    public bool is_getAllInfo()
    {
        return isGetIvtr && isGetExtProp && isGetDemoInfo && isGetFightValue;
    }
}
