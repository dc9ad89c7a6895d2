/*
 * Builds two views of a rune's cells: mCells keyed by skill id for lookups, and mByPriority sorted
 * highest priority first. GetSkillID walks that list and returns the first cell whose premise
 * skill was cast, by UEShortcutMan's cast times, within premiseSkillActiveTime milliseconds. If no
 * cell matches, it returns the default skill. GetSkill, IsCurrentSkillDefault and Execute all
 * resolve through GetSkillID at the moment they are called, so their answer changes as time
 * passes.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A skill button's shortcut: a rune's skill sequence. The skill it casts is the first cell, by
/// priority, whose premise skill was cast within the cell's time; with none, the rune's default.
/// </summary>
public class UEShortcutSkill : UEShortcut
{
    private readonly int mBtnId;
    private readonly RuneSkill mRuneSkill;
    /// <summary>
    /// Cells sharing a skillId overwrite each other here, and the last one wins, while mByPriority
    /// keeps every cell.
    /// </summary>
    private readonly Dictionary<int, RuneSkillCell> mCells = new Dictionary<int, RuneSkillCell>();
    private readonly List<RuneSkillCell> mByPriority = new List<RuneSkillCell>();
    private int mSingleSkill;

    public UEShortcutSkill(int btnId, RuneSkill runeSkill)
    {
        mBtnId = btnId;
        mRuneSkill = runeSkill;
        if (runeSkill != null)
        {
            foreach (RuneSkillCell cell in runeSkill.skillCellList)
            {
                mCells[cell.skillId] = cell;
                mByPriority.Add(cell);
            }
            // The sort is descending because b is compared to a; for example, priorities 1, 5, 3
            // become 5, 3, 1. List.Sort is not stable, so cells of equal priority may end up in
            // any order.
            mByPriority.Sort(delegate(RuneSkillCell a, RuneSkillCell b) { return b.priority.CompareTo(a.priority); });
        }
    }

    // A shortcut of one skill (the servant's).
    public UEShortcutSkill(int btnId, int skillId) : this(btnId, (RuneSkill)null)
    {
        mSingleSkill = skillId;
    }

    public int BtnID { get { return mBtnId; } }

    public Dictionary<int, RuneSkillCell> GetShortcutCellDic()
    {
        return mCells;
    }

    public bool HasSkill(int skillId)
    {
        return skillId == GetDefaultSkillID() || mCells.ContainsKey(skillId);
    }

    public int GetDefaultSkillID()
    {
        return mRuneSkill == null ? mSingleSkill : mRuneSkill.defaultSkillId;
    }

    public int GetSkillID()
    {
        uint now = (uint)(Time.realtimeSinceStartup * 1000);
        for (int i = 0; i < mByPriority.Count; i++)
        {
            RuneSkillCell cell = mByPriority[i];
            // A cell without a premise skill (id 0 or less) is never chosen through this loop.
            if (cell.premiseSkillId <= 0)
                continue;
            uint castAt = UEShortcutMan.Get().GetCastTime(cell.premiseSkillId);
            // A castAt of 0 means the premise skill has never been cast. Times are milliseconds
            // since startup: cast at 12000, now 12800 and an active time of 1000 gives 800 <=
            // 1000, so the cell's skill is returned.
            if (castAt > 0 && now - castAt <= cell.premiseSkillActiveTime)
                return cell.skillId;
        }
        return GetDefaultSkillID();
    }

    public bool IsCurrentSkillDefault()
    {
        return GetSkillID() == GetDefaultSkillID();
    }

    public UESkill GetSkill()
    {
        int id = GetSkillID();
        UEHostUserSkill userSkill = UEGlobal.GetHostUserSkill();
        UESkill skill = userSkill == null ? null : userSkill.GetSkill(id);
        // A skill the host does not hold is created from its id instead, and an id of 0 or less
        // gives null.
        return skill != null ? skill : (id > 0 ? UESkill.CreateSkill(id) : null);
    }

    public override bool Execute(bool showHint = false, bool byHost = true)
    {
        int id = GetSkillID();
        // Nothing is applied for an id of 0 or less, such as a single-skill shortcut built with
        // skill 0.
        return id > 0 && UEGlobal.ApplySkillShortcut(id, showHint);
    }
}
