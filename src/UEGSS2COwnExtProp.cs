/*
 * Carries a large block of stat values: mostly ints, a few floats and seven int arrays.
 * MarshalBody and UnMarshalBody walk the fields in exactly declaration order, so that order
 * defines the layout and both methods must change together. Each array is sent as a compact_uint32
 * length followed by that many ints, and a null array is sent as length 0. UEGSS2CPlayerExtProp
 * derives from this class without adding anything, so any change here also changes that message's
 * body.
 */
using LANRAREL.Common;

public class UEGSS2COwnExtProp : UEGSCmd
{
    public int diffTip;
    public int maxHp;
    public int dmgHigh;
    public int dmgLow;
    /// <summary>
    /// Variable length; its element count is tied to no other field, and the reader sizes the array
    /// from the length prefix alone.
    /// </summary>
    public int[] propDmg;
    public int def;
    public int attack;
    public int armor;
    public int luckDmgRate;
    public int critRate;
    public int impairCritRate;
    /// <summary>
    /// critDmgRatio and impairCritDmgRatio are the first floats in the body and use the float
    /// overloads, unlike the int fields around them.
    /// </summary>
    public float critDmgRatio;
    public float impairCritDmgRatio;
    public int[] hpGen;
    public int[] master;
    public int[] resist;
    public int rout;
    public int block;
    public int impale;
    public int fortitude;
    public int strength;
    public int agility;
    public int intelligence;
    public int belief;
    public int constitution;
    public int attack_master;
    public int attack_resist;
    public int maxMp;
    public int maxXp;
    public int[] mpGen;
    public int[] xpGen;
    public int[] propDef;
    public int luckHealRate;
    public float runSpeed;
    public float mountSpeed;
    public float flySpeed;
    public int specDamage;
    public int specDefense;
    public float dmgRatio;
    public int directDmgRate;
    public int expAddon;
    public int healAddon;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(diffTip);
        os.marshal(maxHp);
        os.marshal(dmgHigh);
        os.marshal(dmgLow);
        // Example: propDmg = {5, 7} is written as compact count 2, then 5 and 7 as ints; null and
        // an empty array both produce only the count 0.
        os.compact_uint32(propDmg == null ? 0u : (uint)propDmg.Length);
        for (int i = 0; propDmg != null && i < propDmg.Length; i++)
        {
            os.marshal(propDmg[i]);
        }
        os.marshal(def);
        os.marshal(attack);
        os.marshal(armor);
        os.marshal(luckDmgRate);
        os.marshal(critRate);
        os.marshal(impairCritRate);
        os.marshal(critDmgRatio);
        os.marshal(impairCritDmgRatio);
        // hpGen, master and resist follow back to back, each with its own length prefix, so the
        // reader must consume each prefix and its elements before it reaches the next field.
        os.compact_uint32(hpGen == null ? 0u : (uint)hpGen.Length);
        for (int i = 0; hpGen != null && i < hpGen.Length; i++)
        {
            os.marshal(hpGen[i]);
        }
        os.compact_uint32(master == null ? 0u : (uint)master.Length);
        for (int i = 0; master != null && i < master.Length; i++)
        {
            os.marshal(master[i]);
        }
        os.compact_uint32(resist == null ? 0u : (uint)resist.Length);
        for (int i = 0; resist != null && i < resist.Length; i++)
        {
            os.marshal(resist[i]);
        }
        os.marshal(rout);
        os.marshal(block);
        os.marshal(impale);
        os.marshal(fortitude);
        os.marshal(strength);
        os.marshal(agility);
        os.marshal(intelligence);
        os.marshal(belief);
        os.marshal(constitution);
        os.marshal(attack_master);
        os.marshal(attack_resist);
        os.marshal(maxMp);
        os.marshal(maxXp);
        // mpGen, xpGen and propDef form a second group of arrays after maxXp; inserting or moving
        // any field shifts everything read after it.
        os.compact_uint32(mpGen == null ? 0u : (uint)mpGen.Length);
        for (int i = 0; mpGen != null && i < mpGen.Length; i++)
        {
            os.marshal(mpGen[i]);
        }
        os.compact_uint32(xpGen == null ? 0u : (uint)xpGen.Length);
        for (int i = 0; xpGen != null && i < xpGen.Length; i++)
        {
            os.marshal(xpGen[i]);
        }
        os.compact_uint32(propDef == null ? 0u : (uint)propDef.Length);
        for (int i = 0; propDef != null && i < propDef.Length; i++)
        {
            os.marshal(propDef[i]);
        }
        os.marshal(luckHealRate);
        // Three speed floats come next, then specDamage and specDefense as ints, then dmgRatio as
        // a float; each field's overload follows its declared type.
        os.marshal(runSpeed);
        os.marshal(mountSpeed);
        os.marshal(flySpeed);
        os.marshal(specDamage);
        os.marshal(specDefense);
        os.marshal(dmgRatio);
        os.marshal(directDmgRate);
        os.marshal(expAddon);
        os.marshal(healAddon);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        diffTip = os.unmarshal_int();
        maxHp = os.unmarshal_int();
        dmgHigh = os.unmarshal_int();
        dmgLow = os.unmarshal_int();
        // The length prefix comes back as a uint and is cast to int; a value above int.MaxValue
        // becomes negative and the allocation throws, ending the read.
        int npropDmg = (int)os.uncompact_uint32();
        // Arrays are allocated fresh on every read, so after a completed UnMarshalBody none of the
        // seven array fields is null.
        propDmg = new int[npropDmg];
        for (int i = 0; i < npropDmg; i++)
        {
            propDmg[i] = os.unmarshal_int();
        }
        def = os.unmarshal_int();
        attack = os.unmarshal_int();
        armor = os.unmarshal_int();
        luckDmgRate = os.unmarshal_int();
        critRate = os.unmarshal_int();
        impairCritRate = os.unmarshal_int();
        critDmgRatio = os.unmarshal_float();
        impairCritDmgRatio = os.unmarshal_float();
        int nhpGen = (int)os.uncompact_uint32();
        hpGen = new int[nhpGen];
        for (int i = 0; i < nhpGen; i++)
        {
            hpGen[i] = os.unmarshal_int();
        }
        int nmaster = (int)os.uncompact_uint32();
        master = new int[nmaster];
        for (int i = 0; i < nmaster; i++)
        {
            master[i] = os.unmarshal_int();
        }
        int nresist = (int)os.uncompact_uint32();
        resist = new int[nresist];
        for (int i = 0; i < nresist; i++)
        {
            resist[i] = os.unmarshal_int();
        }
        rout = os.unmarshal_int();
        block = os.unmarshal_int();
        impale = os.unmarshal_int();
        fortitude = os.unmarshal_int();
        strength = os.unmarshal_int();
        agility = os.unmarshal_int();
        intelligence = os.unmarshal_int();
        belief = os.unmarshal_int();
        constitution = os.unmarshal_int();
        attack_master = os.unmarshal_int();
        attack_resist = os.unmarshal_int();
        maxMp = os.unmarshal_int();
        maxXp = os.unmarshal_int();
        int nmpGen = (int)os.uncompact_uint32();
        mpGen = new int[nmpGen];
        for (int i = 0; i < nmpGen; i++)
        {
            mpGen[i] = os.unmarshal_int();
        }
        int nxpGen = (int)os.uncompact_uint32();
        xpGen = new int[nxpGen];
        for (int i = 0; i < nxpGen; i++)
        {
            xpGen[i] = os.unmarshal_int();
        }
        int npropDef = (int)os.uncompact_uint32();
        propDef = new int[npropDef];
        for (int i = 0; i < npropDef; i++)
        {
            propDef[i] = os.unmarshal_int();
        }
        luckHealRate = os.unmarshal_int();
        // runSpeed, mountSpeed, flySpeed and dmgRatio must be read with unmarshal_float to match
        // how MarshalBody wrote them; reading any of them as an int would give the wrong value.
        runSpeed = os.unmarshal_float();
        mountSpeed = os.unmarshal_float();
        flySpeed = os.unmarshal_float();
        specDamage = os.unmarshal_int();
        specDefense = os.unmarshal_int();
        dmgRatio = os.unmarshal_float();
        directDmgRate = os.unmarshal_int();
        expAddon = os.unmarshal_int();
        healAddon = os.unmarshal_int();
    }
}
