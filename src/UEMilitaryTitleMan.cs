using System.Collections.Generic;

/// <summary>
/// The host's military title: its stage (big level) and level in it, and the medal slots of each
/// stage - which are unlocked and which medal sits in each.
/// </summary>
public class UEMilitaryTitleMan
{
    // Medal slots per stage.
    public const int MEDAL_SLOT_NUM = 4;

    private readonly Dictionary<int, UEIvtrMedal[]> mMedals = new Dictionary<int, UEIvtrMedal[]>();
    private readonly Dictionary<int, bool[]> mUnlocked = new Dictionary<int, bool[]>();

    public int BigLevel { get; private set; }
    public int SmallLevel { get; private set; }
    // The medal data as the server sent it with the host's medal info.
    public object HostMedalInfo { get; private set; }

    private UEIvtrMedal[] Medals(int bigLevel)
    {
        UEIvtrMedal[] m;
        if (!mMedals.TryGetValue(bigLevel, out m))
        {
            m = new UEIvtrMedal[MEDAL_SLOT_NUM];
            mMedals[bigLevel] = m;
        }
        return m;
    }

    private bool[] Unlocked(int bigLevel)
    {
        bool[] u;
        if (!mUnlocked.TryGetValue(bigLevel, out u))
        {
            u = new bool[MEDAL_SLOT_NUM];
            mUnlocked[bigLevel] = u;
        }
        return u;
    }

    private static bool ValidSlot(int slot)
    {
        return slot >= 0 && slot < MEDAL_SLOT_NUM;
    }

    public void OnMsgHostMedalInfo(int bigLevel, int smallLevel, object medalInfo)
    {
        BigLevel = bigLevel;
        SmallLevel = smallLevel;
        HostMedalInfo = medalInfo;
    }

    public void OnMsgUnlockMedal(int bigLevel, int slot)
    {
        if (ValidSlot(slot))
            Unlocked(bigLevel)[slot] = true;
    }

    public bool IsSlotUnlocked(int bigLevel, int slot)
    {
        return ValidSlot(slot) && Unlocked(bigLevel)[slot];
    }

    public void OnMsgMedalSlotInfo(int bigLevel, int slot, UEIvtrMedal medal)
    {
        if (!ValidSlot(slot))
            return;
        Medals(bigLevel)[slot] = medal;
        if (medal != null)
            Unlocked(bigLevel)[slot] = true;
    }

    public UEIvtrMedal GetSlotMedal(int bigLevel, int slot)
    {
        return ValidSlot(slot) ? Medals(bigLevel)[slot] : null;
    }

    private static void RefreshDialog(int bigLevel, int slot)
    {
        DlgMilitaryTitleLevel dlg = UEGlobal.GetUIMan().GetDialog<DlgMilitaryTitleLevel>();
        if (dlg != null)
            dlg.RefreshMedalSlot(bigLevel, slot);
    }

    public void InlayMedalRe(int bigLevel, int slot, int itemIndex)
    {
        RefreshDialog(bigLevel, slot);
    }

    public void UnlayMedalRe(int bigLevel, int slot)
    {
        RefreshDialog(bigLevel, slot);
    }

    /// <summary>
    /// The medal at index of the stage became medalTid at medalLevel.
    /// </summary>
    public void UpgradeMedalRe(int bigLevel, int index, int medalTid, int medalLevel)
    {
        if (!ValidSlot(index))
            return;
        UEIvtrMedal old = Medals(bigLevel)[index];
        UEIvtrMedal medal = UEIvtrItem.CreateItem((uint)medalTid, 0, 1) as UEIvtrMedal;
        Medals(bigLevel)[index] = medal != null ? medal : old;
        RefreshDialog(bigLevel, index);
    }

    public void DecomposeMedalRe()
    {
    }

    /// <summary>
    /// An unlocked slot of a reached stage is empty while the pack holds a medal.
    /// </summary>
    public bool HaveCanInlaySlot()
    {
        UEInventory pack = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_NORMAL_PACK);
        if (pack == null)
            return false;
        bool haveMedal = false;
        for (int i = 0; i < pack.GetSize() && !haveMedal; i++)
            haveMedal = pack.GetItem(i, false) is UEIvtrMedal;
        if (!haveMedal)
            return false;
        for (int big = 0; big <= BigLevel; big++)
        {
            for (int s = 0; s < MEDAL_SLOT_NUM; s++)
            {
                if (IsSlotUnlocked(big, s) && GetSlotMedal(big, s) == null)
                    return true;
            }
        }
        return false;
    }

    // What raising the title or unlocking a slot costs is in no table this client has, so neither
    // is offered.
    public bool CheckCanUpgrade() { return false; }
    public bool HaveCanUnlockSlot() { return false; }

    /// <summary>
    /// A medal in a slot of a reached stage is below its max level and the host has the merit
    /// points its upgrade config asks for the next level.
    /// </summary>
    public bool HaveCanUpgradeMedal()
    {
        int meritorious = UEGlobal.GetHostMeritorious();
        for (int big = 0; big <= BigLevel; big++)
        {
            for (int s = 0; s < MEDAL_SLOT_NUM; s++)
            {
                UEIvtrMedal medal = GetSlotMedal(big, s);
                if (medal == null || !medal.CanUpgrade())
                    continue;
                int need = medal.GetCurrentUpgradeMeritorious();
                if (need > 0 && meritorious >= need)
                    return true;
            }
        }
        return false;
    }

    public string GetIconName(int bigLevel, int smallLevel)
    {
        return "MilitaryTitle_" + bigLevel;
    }

    public string GetStageLevelDesc(int bigLevel, int smallLevel)
    {
        return string.Format(UEGlobal.GetString("MILITARY_TITLE_STAGE_LEVEL"), bigLevel, smallLevel);
    }
}
