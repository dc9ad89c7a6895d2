using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The host's shortcut bars: the normal skill bar built from the profession's shortcut set of
/// the host's branch (each button's active rune), the bar of a changed shape, and the servant's
/// skill. It keeps when each skill was last cast, which the skill sequences read.
/// </summary>
public class UEShortcutMan
{
    private static UEShortcutMan sInstance;

    public static UEShortcutMan Get()
    {
        if (sInstance == null)
            sInstance = new UEShortcutMan();
        return sInstance;
    }

    private readonly UEShortcutSet mNormalSet = new UEShortcutSet();
    private readonly UEShortcutSet mChangedSet = new UEShortcutSet();
    private UEShortcutSkill mServantShortcut;
    private readonly Dictionary<int, uint> mCastTimes = new Dictionary<int, uint>();

    public void Init()
    {
        mNormalSet.RemoveAllShortcuts();
        mChangedSet.RemoveAllShortcuts();
        mCastTimes.Clear();
        mServantShortcut = null;
        for (int i = (int)UENetDef.ShortcutBar.SLOT_GENERAL0; i < (int)UENetDef.ShortcutBar.NUM_SLOTS; i++)
            CreateNormalSkillShortcut(i);
    }

    public UEShortcutSet GetNormalSCSet() { return mNormalSet; }
    public UEShortcutSet GetChangedSCSet() { return mChangedSet; }
    public UEShortcutSkill GetServantShortCut() { return mServantShortcut; }

    /// <summary>
    /// Builds button btnId of the normal bar from the active rune of the host's branch.
    /// </summary>
    public void CreateNormalSkillShortcut(int btnId)
    {
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        UESkillRuneMan runeMan = UEGlobal.GetSkillRuneMan();
        RuneSkill rune = (host == null || runeMan == null) ? null : runeMan.GetActiveRuneSkill(host.Branch, btnId);
        mNormalSet.SetShortcut(btnId, rune == null ? null : new UEShortcutSkill(btnId, rune));
    }

    /// <summary>
    /// Builds button btnId of the changed shape's bar from its shortcut set (the first rune).
    /// </summary>
    public void CreateChangedSkillShortcut(int btnId, SkillShortcutSet set)
    {
        SkillMacro macro = set == null ? null : set.GetSkillMacro(btnId);
        RuneSkill rune = null;
        if (macro != null)
        {
            rune = macro.GetRuneSkill(0);
            if (rune == null)
            {
                foreach (RuneSkill r in macro.runeSkillDic.Values)
                {
                    rune = r;
                    break;
                }
            }
        }
        mChangedSet.SetShortcut(btnId, rune == null ? null : new UEShortcutSkill(btnId, rune));
    }

    /// <summary>
    /// A skill was cast (start) or its cast ended: the time its sequence counts from.
    /// </summary>
    public void SetShortcutTime(int skillId, bool start)
    {
        if (start)
            mCastTimes[skillId] = (uint)(Time.realtimeSinceStartup * 1000);
    }

    public uint GetCastTime(int skillId)
    {
        uint t;
        return mCastTimes.TryGetValue(skillId, out t) ? t : 0u;
    }

    /// <summary>
    /// An item came back into the pack at slot: shortcuts of an item are kept by the item's
    /// template, and this client's bars hold skills only, so there is nothing to point again.
    /// </summary>
    public void UpdateZeroItemSC(uint tid, int count, int slot)
    {
    }

    public void Tick()
    {
        mNormalSet.Tick();
        mChangedSet.Tick();
    }
}
