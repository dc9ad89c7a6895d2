/*
 * Carries a compact count followed by that many SkillData records, each an int idSkill and an int
 * level. A null list is written as count 0 and arrives as an empty array.
 */
using LANRAREL.Common;

public class UEGSS2CHostSkillData : UEGSCmd
{
    public class SkillData
    {
        public int idSkill;
        public int level;

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(idSkill);
            os.marshal(level);
        }

        public void UnMarshal(OctetsStreamLE os)
        {
            idSkill = os.unmarshal_int();
            level = os.unmarshal_int();
        }
    }

    public UEGSS2CHostSkillData.SkillData[] skillData;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.compact_uint32(skillData == null ? 0u : (uint)skillData.Length);
        // A null element is sent as a new SkillData with both ints zero, keeping the number of
        // records equal to the count already written.
        for (int i = 0; skillData != null && i < skillData.Length; i++)
        {
            (skillData[i] != null ? skillData[i] : new UEGSS2CHostSkillData.SkillData()).Marshal(os);
        }
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        int nskillData = (int)os.uncompact_uint32();
        skillData = new UEGSS2CHostSkillData.SkillData[nskillData];
        for (int i = 0; i < nskillData; i++)
        {
            skillData[i] = new UEGSS2CHostSkillData.SkillData();
            skillData[i].UnMarshal(os);
        }
    }
}
