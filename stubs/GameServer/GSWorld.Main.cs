// Stands in for the game server's world: a role's props, from his profession and level.
using System;

public partial class GSWorld
{
    // The element arrays (damage, defence, mastery, resistance) have one entry an element; the
    // regains two (hpGen[0] and hpGen[1] are the rows the props window reads).
    private const int ELEMENT_COUNT = 5;
    private const int GEN_COUNT = 2;

    private void SendHostProps()
    {
        UEGSS2COwnExtProp prop = Props<UEGSS2COwnExtProp>(mRole);
        Send(prop);

        // The host comes in with his kept HP, never above his most, and his MP at its most.
        mRole.hp = Math.Min(mRole.hp, prop.maxHp);
        Send(SelfHp(mRole));
    }

    // A role's props, from his profession and level.
    private T Props<T>(GSRole role) where T : UEGSS2COwnExtProp
    {
        GSTemplates t = mLink.Templates;
        int prof = role.prof;
        int level = role.level;
        T prop = Make<T>();
        prop.maxHp = t.BaseProp(prof, level, "hp");
        prop.maxMp = t.BaseProp(prof, level, "mp");
        prop.dmgLow = t.BaseProp(prof, level, "dmg_low");
        prop.dmgHigh = t.BaseProp(prof, level, "dmg_high");
        prop.def = t.BaseProp(prof, level, "def");
        prop.attack = t.BaseProp(prof, level, "attack");
        prop.armor = t.BaseProp(prof, level, "armor");
        prop.critRate = t.BaseProp(prof, level, "crit_rate");
        prop.critDmgRatio = t.BaseProp(prof, level, "crit_dmg_percent") / 100f;
        prop.strength = t.BaseProp(prof, level, "strength");
        prop.agility = t.BaseProp(prof, level, "agility");
        prop.intelligence = t.BaseProp(prof, level, "intelligence");
        prop.constitution = t.BaseProp(prof, level, "constitution");
        prop.runSpeed = t.BaseProp(prof, level, "run_speed");
        prop.mountSpeed = t.BaseProp(prof, level, "mount_speed");
        prop.propDmg = new int[ELEMENT_COUNT];
        prop.propDef = new int[ELEMENT_COUNT];
        prop.master = new int[ELEMENT_COUNT];
        prop.resist = new int[ELEMENT_COUNT];
        prop.hpGen = new int[] { t.BaseProp(prof, level, "hp_gen"), t.BaseProp(prof, level, "hp_gen_rest") };
        prop.mpGen = new int[] { t.BaseProp(prof, level, "mp_gen"), t.BaseProp(prof, level, "mp_gen_rest") };
        prop.xpGen = new int[GEN_COUNT];
        return prop;
    }

    // A role's HP as he keeps it, against the most of his profession and level, for his client.
    private UEGSS2CSelfInfo0 SelfHp(GSRole role)
    {
        UEGSS2CSelfInfo0 info = Make<UEGSS2CSelfInfo0>();
        info.level = role.level;
        info.hp = role.hp;
        info.maxHp = MaxHp(role);
        info.mp = info.maxMp = mLink.Templates.BaseProp(role.prof, role.level, "mp");
        return info;
    }

    // A role's most HP, from his profession and level.
    private int MaxHp(GSRole role)
    {
        return mLink.Templates.BaseProp(role.prof, role.level, "hp");
    }
}
