/// <summary>
/// Looking at another player (observing): the player looked at, and the parts of its data as
/// they come - equipment, extended props, its looks, its fight value. The observe dialog opens
/// once all have come.
/// </summary>
public class UEObserveMan
{
    public const int EQUIP_NUM = (int)EquipmentSolt.ES_MAX;

    private static UEObserveMan sInstance;

    public long ObservePlayerId;
    public string Name;
    public UEIvtrItem[] _ivtrItems = new UEIvtrItem[EQUIP_NUM];
    public DemoPlayerInfo Demoinfo = new DemoPlayerInfo();
    public UEHostDef.HostProp ExtProp;
    public int MaxHP;
    public int Level;
    public int FightValue;

    public bool isGetIvtr;
    public bool isGetExtProp;
    public bool isGetDemoInfo;
    public bool isGetFightValue;

    public UEGSS2CPlayerExtProp ExtPropCmd { get; private set; }
    public UEGSS2CPlayerInfoForObserve ObserveInfoCmd { get; private set; }
    public UEGSS2CSendDetailFightValue FightValueCmd { get; private set; }

    public static UEObserveMan Get()
    {
        if (sInstance == null)
            sInstance = new UEObserveMan();
        return sInstance;
    }

    /// <summary>
    /// A new look begins: what came for the last one is dropped.
    /// </summary>
    public void Begin()
    {
        for (int i = 0; i < _ivtrItems.Length; i++)
            _ivtrItems[i] = null;
        Demoinfo = new DemoPlayerInfo();
        ExtProp = null;
        MaxHP = 0;
        Level = FightValue = 0;
        isGetIvtr = isGetExtProp = isGetDemoInfo = isGetFightValue = false;
    }

    // The props that the props window compares with the host's.
    public void setExtPropInfo(UEGSS2CPlayerExtProp cmd)
    {
        ExtPropCmd = cmd;
        MaxHP = cmd.maxHp;
        ExtProp = new UEHostDef.HostProp();
        ExtProp.dmgLow = cmd.dmgLow;
        ExtProp.dmgHigh = cmd.dmgHigh;
        ExtProp.def = cmd.def;
        ExtProp.attack = cmd.attack;
        ExtProp.armor = cmd.armor;
        ExtProp.luckDmgRate = cmd.luckDmgRate;
        ExtProp.critRate = cmd.critRate;
        ExtProp.critDmgRatio = cmd.critDmgRatio;
        ExtProp.impairCritRate = cmd.impairCritRate;
        ExtProp.impairCritDmgRatio = cmd.impairCritDmgRatio;
        ExtProp.hpGen = cmd.hpGen;
        ExtProp.propDmg = cmd.propDmg;
        ExtProp.propDef = cmd.propDef;
        ExtProp.master = cmd.master;
        ExtProp.resist = cmd.resist;
        ExtProp.rout = cmd.rout;
        ExtProp.block = cmd.block;
        ExtProp.impale = cmd.impale;
        ExtProp.fortitude = cmd.fortitude;
        ExtProp.strength = cmd.strength;
        ExtProp.agility = cmd.agility;
        ExtProp.intelligence = cmd.intelligence;
        ExtProp.belief = cmd.belief;
        ExtProp.constitution = cmd.constitution;
        ExtProp.attack_master = cmd.attack_master;
        ExtProp.attack_resist = cmd.attack_resist;
        isGetExtProp = true;
    }

    public void setDemoPlayerInfo(UEGSS2CPlayerInfoForObserve cmd)
    {
        ObserveInfoCmd = cmd;
        Level = cmd.level;
        Demoinfo.pid = cmd.roleid;
        Demoinfo.profession = cmd.profession;
        Demoinfo.gender = cmd.gender;
        Demoinfo.skinId = cmd.skinId;
        isGetDemoInfo = true;
    }

    // The fight value is the sum of its parts.
    public void setFightValue(UEGSS2CSendDetailFightValue cmd)
    {
        FightValueCmd = cmd;
        FightValue = cmd.equip_power + cmd.servant_power + cmd.gem_power + cmd.wing_power + cmd.mount_power + cmd.self_power
            + cmd.skill_power + cmd.horcrux_power + cmd.military_power + cmd.common_cultivate_power;
        isGetFightValue = true;
    }

    public bool is_getAllInfo()
    {
        return isGetIvtr && isGetExtProp && isGetDemoInfo && isGetFightValue;
    }
}
