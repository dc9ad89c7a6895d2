/*
 * Holds one bar's shortcuts keyed by button id. Setting null removes the entry, so the dictionary
 * holds only non-null shortcuts. Lookups by button or by skill, Count and the per-frame Tick all
 * go over this one dictionary.
 */
using System.Collections.Generic;

/// <summary>
/// The shortcuts of a bar, by button.
/// </summary>
public class UEShortcutSet
{
    private readonly Dictionary<int, UEShortcut> mShortcuts = new Dictionary<int, UEShortcut>();

    public UEShortcut GetShortcut(int btnId, bool createIfMissing = true)
    {
        UEShortcut sc;
        mShortcuts.TryGetValue(btnId, out sc);
        return sc;
    }

    public void SetShortcut(int btnId, UEShortcut sc)
    {
        if (sc == null)
            mShortcuts.Remove(btnId);
        else
            mShortcuts[btnId] = sc;
    }

    /// <summary>
    /// Returns the first skill shortcut whose default skill or sequence cells contain skillId. When
    /// several match, the one returned follows the dictionary's enumeration order.
    /// </summary>
    public UEShortcut GetShortCutBySkill(int skillId)
    {
        foreach (UEShortcut sc in mShortcuts.Values)
        {
            UEShortcutSkill skill = sc as UEShortcutSkill;
            if (skill != null && skill.HasSkill(skillId))
                return sc;
        }
        return null;
    }

    public void RemoveAllShortcuts()
    {
        mShortcuts.Clear();
    }

    public int Count { get { return mShortcuts.Count; } }

    public void Tick()
    {
        // Changing the dictionary while this loop runs, for example by calling SetShortcut from
        // inside a shortcut's Tick, throws, because a .NET Dictionary forbids changes during
        // enumeration.
        foreach (UEShortcut sc in mShortcuts.Values)
            sc.Tick();
    }
}
