/*
 * Serializes a servant: twelve scalar fields in a fixed order, then the skill points, then the
 * equip ints. Each list is sent as a compact uint32 count followed by its items. skill_num is a
 * separate field; the count of skill points sent comes from the array's length, not from
 * skill_num. Marshal and UnMarshal must keep the same order.
 */
using LANRAREL.Common;

public class InfoServant
{
    /// <summary>
    /// One skill id and its point, written and read as two ints in that order.
    /// </summary>
    public class SkillPoint
    {
        public int skill;
        public int point;

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(skill);
            os.marshal(point);
        }

        public void UnMarshal(OctetsStreamLE os)
        {
            skill = os.unmarshal_int();
            point = os.unmarshal_int();
        }
    }

    public uint tid;
    public int star_num;
    public int level;
    public int exp;
    public int fight_power;
    public int attack;
    public int defence;
    public int hp;
    public int attack_factor;
    public int hp_factor;
    public int defense_factor;
    public int skill_num;
    public InfoServant.SkillPoint[] skill_point;
    public int[] servant_equips;

    public void Marshal(OctetsStreamLE os)
    {
        os.marshal(tid);
        os.marshal(star_num);
        os.marshal(level);
        os.marshal(exp);
        os.marshal(fight_power);
        os.marshal(attack);
        os.marshal(defence);
        os.marshal(hp);
        os.marshal(attack_factor);
        os.marshal(hp_factor);
        os.marshal(defense_factor);
        os.marshal(skill_num);
        // A null array is sent as count 0, and UnMarshal then builds an empty array, so null comes
        // back as empty rather than null.
        os.compact_uint32(skill_point == null ? 0u : (uint)skill_point.Length);
        // A null element goes out as a fresh SkillPoint, skill 0 and point 0, so the sent count
        // still matches the items written.
        for (int i = 0; skill_point != null && i < skill_point.Length; i++)
        {
            (skill_point[i] != null ? skill_point[i] : new InfoServant.SkillPoint()).Marshal(os);
        }
        os.compact_uint32(servant_equips == null ? 0u : (uint)servant_equips.Length);
        for (int i = 0; servant_equips != null && i < servant_equips.Length; i++)
        {
            os.marshal(servant_equips[i]);
        }
    }

    public void UnMarshal(OctetsStreamLE os)
    {
        tid = os.unmarshal_uint();
        star_num = os.unmarshal_int();
        level = os.unmarshal_int();
        exp = os.unmarshal_int();
        fight_power = os.unmarshal_int();
        attack = os.unmarshal_int();
        defence = os.unmarshal_int();
        hp = os.unmarshal_int();
        attack_factor = os.unmarshal_int();
        hp_factor = os.unmarshal_int();
        defense_factor = os.unmarshal_int();
        skill_num = os.unmarshal_int();
        // The count is read before the items because it sizes the array; it arrives as a uint and
        // is cast to int.
        int nskill_point = (int)os.uncompact_uint32();
        skill_point = new InfoServant.SkillPoint[nskill_point];
        for (int i = 0; i < nskill_point; i++)
        {
            skill_point[i] = new InfoServant.SkillPoint();
            skill_point[i].UnMarshal(os);
        }
        // Same pattern for the equips: read the count, size the array, then read that many ints.
        int nservant_equips = (int)os.uncompact_uint32();
        servant_equips = new int[nservant_equips];
        for (int i = 0; i < nservant_equips; i++)
        {
            servant_equips[i] = os.unmarshal_int();
        }
    }
}
