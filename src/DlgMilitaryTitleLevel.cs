/// <summary>
/// A military title level: its name, and its medal slots, each with the medal inlaid, empty, or a
/// lock while it is not unlocked.
/// </summary>
public class DlgMilitaryTitleLevel : DlgPanel
{
    public UILabel _levelLabel;
    public UILabel[] _slotLabels;
    public UISprite[] _slotLocks;

    /// <summary>
    /// The big level whose slots are on screen; RefreshMedalSlot drops calls made for any other
    /// level.
    /// </summary>
    private int mBigLevel;

    public override void OnShow()
    {
        base.OnShow();
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        // With no host player, level 0 is shown.
        RefreshAllView(host == null ? 0 : host.MilitaryTitleBigLevel);
    }

    // -1 keeps the big level shown.
    public void RefreshAllView(int bigLevel)
    {
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        UEMilitaryTitleMan man = UEGlobal.GetMilitaryTitleMan();
        if (bigLevel >= 0)
        {
            mBigLevel = bigLevel;
        }
        // The label always shows the host's own big and small level, whatever bigLevel was passed.
        if (_levelLabel != null && man != null && host != null)
        {
            _levelLabel.text = man.GetStageLevelDesc(host.MilitaryTitleBigLevel, host.MilitaryTitleSmallLevel);
        }
        for (int i = 0; i < UEMilitaryTitleMan.MEDAL_SLOT_NUM; i++)
        {
            RefreshMedalSlot(mBigLevel, i);
        }
    }

    public void RefreshMedalSlot(int title_big_level, int medal_slot)
    {
        UEMilitaryTitleMan man = UEGlobal.GetMilitaryTitleMan();
        // Updates for a level not on screen are ignored, so callers may report any level's slot
        // changes here; for example, with mBigLevel 2, a call for level 3 returns at once.
        if (man == null || title_big_level != mBigLevel)
        {
            return;
        }
        if (_slotLabels != null && medal_slot >= 0 && medal_slot < _slotLabels.Length)
        {
            UEIvtrMedal medal = man.GetSlotMedal(title_big_level, medal_slot);
            // An empty slot shows no text.
            _slotLabels[medal_slot].text = medal == null ? string.Empty : medal.GetNameWithColor();
        }
        if (_slotLocks != null && medal_slot >= 0 && medal_slot < _slotLocks.Length)
        {
            // The lock shows exactly while the slot is not unlocked; each array is bounds-checked
            // on its own, so the two may differ in length.
            _slotLocks[medal_slot].gameObject.SetActive(!man.IsSlotUnlocked(title_big_level, medal_slot));
        }
    }
}
