/*
 * Subclasses call ShowBuffs with the buff list they want shown. It copies into its own list only
 * the entries that are non-null and pass CanBuffDisplay, then sizes the scroll view to that count.
 * Each cell's icon and level are read from the filtered list by index.
 */
using System.Collections.Generic;

/// <summary>
/// Buffs that have an icon: one cell a buff with its icon and level.
/// </summary>
public abstract class DlgBuffList : DlgChild
{
    public DlgScrollView _buffView;

    /// <summary>
    /// The panel owns this list and refills it on each call, so the caller's list is never held.
    /// </summary>
    private List<BuffInfo> mBuffs = new List<BuffInfo>();

    protected void ShowBuffs(List<BuffInfo> buffs)
    {
        mBuffs.Clear();
        if (buffs != null)
        {
            // Example: of three buffs where one fails CanBuffDisplay and one is null, only one
            // cell is made.
            mBuffs.AddRange(buffs.FindAll(delegate(BuffInfo b) { return b != null && b.CanBuffDisplay(); }));
        }
        if (_buffView != null)
        {
            _buffView.Init(mBuffs.Count, OnBuffCellCreate);
            _buffView.UpdateView();
        }
    }

    private void OnBuffCellCreate(DlgGridCell cell, int index)
    {
        UEUITools.SetSpriteName(cell.GetCellComponent<UISprite>(0), UIUtility.GetIconName((uint)mBuffs[index].icon_id));
        UILabel level = cell.GetCellComponent<UILabel>(1);
        if (level != null)
        {
            level.text = mBuffs[index].level.ToString();
        }
    }
}
