/// <summary>
/// One rune of a skill button in a branch: the skill it casts (its default skill), where it sits
/// (button and rune position) and what learning and upgrading it costs, read from the skill's
/// learning tables at the host's level of that skill.
/// </summary>
public class UESkillRune
{
    public int branch;
    public int btnId;
    public int runePos;
    // The button as the server counts it, from 0 (CmdActivateRuneSkill's skill_type).
    public int skillType;

    private readonly RuneSkill mRuneSkill;
    private UESkill mSkill;

    public UESkillRune(int branch, int btnId, RuneSkill runeSkill)
    {
        this.branch = branch;
        this.btnId = btnId;
        mRuneSkill = runeSkill;
        runePos = runeSkill == null ? 0 : runeSkill.runePos;
        skillType = btnId - 1;
    }

    public RuneSkill RuneSkillData { get { return mRuneSkill; } }

    public int GetDefaultSkillID()
    {
        return mRuneSkill == null ? 0 : mRuneSkill.defaultSkillId;
    }

    public int GetSkillID()
    {
        return GetDefaultSkillID();
    }

    public int GetSkillLevel()
    {
        UEHostUserSkill userSkill = UEGlobal.GetHostUserSkill();
        return userSkill == null ? 0 : userSkill.GetSkillLevel(GetSkillID());
    }

    // Position 0 is the button's own skill; the others are the runes that replace it.
    public bool IsRune()
    {
        return runePos > 0;
    }

    public bool IsActived()
    {
        UESkillRuneMan man = UEGlobal.GetSkillRuneMan();
        return man != null && man.GetActiveRunePos(btnId) == runePos;
    }

    public bool IsLocked()
    {
        return GetSkillLevel() <= 0;
    }

    private UESkill Skill()
    {
        if (mSkill == null && GetSkillID() > 0)
            mSkill = UESkill.CreateSkill(GetSkillID());
        return mSkill;
    }

    // The learning tables hold 64 levels.
    private static int Lv(int level)
    {
        return level < 0 ? 0 : (level > 63 ? 63 : level);
    }

    public int GetUnlockLevel()
    {
        UESkill skill = Skill();
        return skill == null ? 0 : skill.GetLearnCharLevelReq(1);
    }

    public uint GetUnlockCostItemId()
    {
        UESkill skill = Skill();
        return skill == null ? 0u : (uint)skill.GetLearnItemReq(1);
    }

    public int GetUnlockCostItemNum()
    {
        return GetUnlockCostItemId() == 0 ? 0 : 1;
    }

    public int GetUnlockCostMoney()
    {
        UESkill skill = Skill();
        return skill == null ? 0 : skill.GetLearnCostMoney(1);
    }

    public int GetUpgradeCostItemID()
    {
        UESkill skill = Skill();
        return skill == null ? 0 : skill.GetLearnItemReq(Lv(GetSkillLevel() + 1));
    }

    public int GetUpgradeCostItemNum()
    {
        return GetUpgradeCostItemID() == 0 ? 0 : 1;
    }

    public int GetUpgradeCostMoney()
    {
        return GetUpgradeCostMoney(GetSkillLevel());
    }

    public int GetUpgradeCostMoney(int fromLevel)
    {
        UESkill skill = Skill();
        if (skill == null || IsMaxLevel(fromLevel))
            return 0;
        return skill.GetLearnCostMoney(Lv(fromLevel + 1));
    }

    public bool IsMaxLevel(int level)
    {
        UESkill skill = Skill();
        if (skill == null)
            return true;
        int max = skill.GetServerMaxLevel();
        if (max <= 0)
            max = 63;
        return level >= max;
    }

    public bool IsUpgradeToMaxLevel()
    {
        return IsMaxLevel(GetSkillLevel());
    }

    public void GetDesc(out string desc, out string compDesc, out string name, out string attackType, out string actionName, out string postion, out bool useDetail, out string descDetail)
    {
        UESkill.GetDesc(GetSkillID(), GetSkillLevel(), out desc, out compDesc, out name, out attackType, out actionName, out postion, out useDetail, out descDetail, true);
    }
}
