/*
 * Maps passive skill ids to levels. InitSkillMap rebuilds the map from host skill data, and
 * LearnSkillRe sets one entry; both keep only ids that Keeps accepts.
 */
using System.Collections.Generic;

/// <summary>
/// The host's passive skills and their levels, from the host's skill data and what it learns.
/// </summary>
public class UEPassiveSkillMan
{
    protected readonly Dictionary<int, int> mSkills = new Dictionary<int, int>();

    protected virtual bool Keeps(int skillId)
    {
        SkillsMan man = UEGlobal.GetSkillMan();
        // With no skill manager every id is kept.
        return man == null || man.IsPassiveSkill(skillId);
    }

    public void InitSkillMap(UEGSS2CHostSkillData.SkillData[] data)
    {
        mSkills.Clear();
        if (data == null)
            return;
        for (int i = 0; i < data.Length; i++)
        {
            if (data[i] != null && Keeps(data[i].idSkill))
                mSkills[data[i].idSkill] = data[i].level;
        }
    }

    public void LearnSkillRe(int skillId, int baseLevel)
    {
        if (Keeps(skillId))
            mSkills[skillId] = baseLevel;
    }

    public int GetSkillLevel(int skillId)
    {
        int level;
        // An id not in the map gives level 0.
        return mSkills.TryGetValue(skillId, out level) ? level : 0;
    }

    public Dictionary<int, int> GetSkillMap()
    {
        // The live map is returned, so changes made by the caller change this manager.
        return mSkills;
    }
}
