using System.Collections.Generic;

/// <summary>
/// The host's skill runes: each branch's runes come from the profession's shortcut sets (button
/// by button, rune by rune), the active rune of each button from the server. Learned levels are
/// kept by the host's skill manager.
/// </summary>
public class UESkillRuneMan
{
    // The button's active rune position, by button.
    private readonly Dictionary<int, int> mActiveRune = new Dictionary<int, int>();
    private readonly Dictionary<int, List<UESkillRune>> mBranchRunes = new Dictionary<int, List<UESkillRune>>();
    // The levels counted by a one-key upgrade's cost sweep, by skill.
    private readonly Dictionary<int, int> mSimLevels = new Dictionary<int, int>();

    public int Branch { get; private set; }

    public int GetActiveRunePos(int btnId)
    {
        int pos;
        return mActiveRune.TryGetValue(btnId, out pos) ? pos : 0;
    }

    /// <summary>
    /// The runes of a branch as one list: button by button, rune by rune.
    /// </summary>
    public List<UESkillRune> GetBranchRunes(int branch)
    {
        List<UESkillRune> list;
        if (mBranchRunes.TryGetValue(branch, out list))
            return list;
        list = new List<UESkillRune>();
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        UESkillShortcutConfig config = UEGlobal.GetXmlConfigMan() == null ? null :
            UEGlobal.GetXmlConfigMan().GetConfig<UESkillShortcutConfig>(UEXmlConfigMan.ConfigType.SkillShortcut);
        SkillShortcutSet set = (host == null || config == null) ? null : config.GetSkillShortcutByProfessionAndBranch(host.Profession, branch);
        if (set != null)
        {
            List<int> btns = new List<int>(set.skillMacroDic.Keys);
            btns.Sort();
            foreach (int btn in btns)
            {
                SkillMacro macro = set.skillMacroDic[btn];
                List<int> poses = new List<int>(macro.runeSkillDic.Keys);
                poses.Sort();
                foreach (int pos in poses)
                    list.Add(new UESkillRune(branch, btn, macro.runeSkillDic[pos]));
            }
            mBranchRunes[branch] = list;
        }
        return list;
    }

    public UESkillRune GetSkillRune(int branch, int index)
    {
        List<UESkillRune> list = GetBranchRunes(branch);
        return index >= 0 && index < list.Count ? list[index] : null;
    }

    /// <summary>
    /// The rune of the button that is active, or its first.
    /// </summary>
    public RuneSkill GetActiveRuneSkill(int branch, int btnId)
    {
        RuneSkill first = null;
        foreach (UESkillRune rune in GetBranchRunes(branch))
        {
            if (rune.btnId != btnId)
                continue;
            if (first == null)
                first = rune.RuneSkillData;
            if (rune.runePos == GetActiveRunePos(btnId))
                return rune.RuneSkillData;
        }
        return first;
    }

    public void LearnSkill(int skillId, int baseLevel)
    {
        UEHostUserSkill userSkill = UEGlobal.GetHostUserSkill();
        if (userSkill != null)
            userSkill.OnHostLearnSkill((ushort)skillId, (byte)baseLevel);
        mSimLevels.Remove(skillId);
    }

    /// <summary>
    /// The server made the rune with the skill skillId the active one of button skillType.
    /// </summary>
    public void ActivateRuneSkill(int skillType, int skillId)
    {
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        int branch = host == null ? Branch : host.Branch;
        foreach (UESkillRune rune in GetBranchRunes(branch))
        {
            if (rune.skillType == skillType && rune.GetDefaultSkillID() == skillId)
            {
                mActiveRune[rune.btnId] = rune.runePos;
                return;
            }
        }
        mActiveRune[skillType + 1] = 0;
    }

    public void OnCmdBranchData(UEGSS2CBranchData cmd)
    {
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host != null)
            Branch = host.Branch;
        mBranchRunes.Clear();
    }

    /// <summary>
    /// A new level may open skills: the shortcuts are built again from the runes. True when a
    /// button got a skill it did not have.
    /// </summary>
    public bool UnlockSkills()
    {
        UEShortcutSet set = UEShortcutMan.Get().GetNormalSCSet();
        int before = set.Count;
        for (int i = (int)UENetDef.ShortcutBar.SLOT_GENERAL0; i < (int)UENetDef.ShortcutBar.NUM_SLOTS; i++)
            UEShortcutMan.Get().CreateNormalSkillShortcut(i);
        return set.Count > before;
    }

    /// <summary>
    /// One step of the one-key upgrade's sweep over button btn's active rune: 0 when a level was
    /// counted against money (skillId set to the skill), 1 when it is at its top level, 2 when
    /// the money left is not enough. A sweep starts when money is still the host's whole money.
    /// </summary>
    public int UpgradeCostMoney(int branch, int btn, ref int skillId, ref long money)
    {
        UEHostTreasure treasure = UEGlobal.GetHostTreasure();
        if (treasure != null && money == treasure.Money)
            mSimLevels.Clear();
        UESkillRune rune = null;
        foreach (UESkillRune r in GetBranchRunes(branch))
        {
            if (r.btnId == btn && r.runePos == GetActiveRunePos(btn))
            {
                rune = r;
                break;
            }
        }
        if (rune == null || rune.IsLocked())
            return 1;
        int id = rune.GetSkillID();
        int level;
        if (!mSimLevels.TryGetValue(id, out level))
            level = rune.GetSkillLevel();
        if (rune.IsMaxLevel(level))
            return 1;
        int cost = rune.GetUpgradeCostMoney(level);
        if (cost > money)
            return 2;
        money -= cost;
        mSimLevels[id] = level + 1;
        skillId = id;
        return 0;
    }
}
