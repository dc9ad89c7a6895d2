using LANRAREL;

public class UESkillUtility
{
    public enum UpgradeCheckType
    {
        Money = 0,
        LeagueRepu,
        Item,
    };

    /// <summary>
    /// Resolves the learn record through the skill's essence; null when the skill is unknown or its
    /// learn_id is not positive, the latter also logged.
    /// </summary>
    public static SkillExpTypes.SKILL_LEARN GetSkillLearn(uint skill_id)
    {
        SkillExpTypes.SKILL_ESSENCE skillEssence = UEGlobal.GetSkillMan().GetEssence(skill_id);
        if (skillEssence != null)
        {
            if (skillEssence.learn_id <= 0)
            {
                BelraVex.UELogMan.LogError("GetSkillLearn Error: skillEssence.learn_id <= 0 , skillEssence.id == " + skillEssence.id);
                return null;
            }
            return UEGlobal.GetSkillMan().GetLearn(skillEssence.learn_id);
        }
        return null;
    }

    public static int GetUnlockLevel(int skillId)
    {
        SkillExpTypes.SKILL_LEARN learn = GetSkillLearn((uint)skillId);
        if (learn != null)
        {
            return learn.init_unlock_level;
        }
        return -1;
    }

    /// <summary>
    /// A level at or below zero never counts as max. A level past the end of the checked cost array
    /// counts as max, as does a zero cost entry at index level-1 or a missing learn record.
    /// </summary>
    public static bool IsUpgradeToMaxLevel(int skillId, int skillLevel, UpgradeCheckType checkType = UpgradeCheckType.Item)
    {
        if (skillLevel <= 0)
            return false;

        SkillExpTypes.SKILL_LEARN learn = GetSkillLearn((uint)skillId);
        if (learn == null)
            return true;
        int index = skillLevel - 1;
        if (checkType == UpgradeCheckType.Item)
        {
            if (index >= 0 && index < learn.upgradetool_num.Length)
                return learn.upgradetool_num[index] == 0;
        }
        else if (checkType == UpgradeCheckType.Money)
        {
            if (index >= 0 && index < learn.upgradeMoney.Length)
                return learn.upgradeMoney[index] == 0;
        }
        else if (checkType == UpgradeCheckType.LeagueRepu)
        {
            if (index >= 0 && index < learn.upgradeContribute.Length)
                return learn.upgradeContribute[index] == 0;
        }

        return true;
    }

    /// <summary>
    /// Item count needed to go from skillLevel to the next level; 0 when the learn record is missing
    /// or the level is outside the upgradetool_num table.
    /// </summary>
    public static int GetUpgradeCostItemNum(int skillId, int skillLevel)
    {
        SkillExpTypes.SKILL_LEARN learn = GetSkillLearn((uint)skillId);
        int index = skillLevel - 1;
        if (learn != null && index >= 0 && index < learn.upgradetool_num.Length)
            return (int)learn.upgradetool_num[index];
        return 0;
    }
}
