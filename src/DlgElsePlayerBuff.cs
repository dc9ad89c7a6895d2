using System.Collections.Generic;

/// <summary>
/// The buffs of another player or NPC that have an icon: one cell a buff with its icon and level.
/// </summary>
public class DlgElsePlayerBuff : DlgChild
{
    public DlgScrollView _buffView;

    private List<BuffInfo> mBuffs = new List<BuffInfo>();

    public void SetBuffInfo(List<BuffInfo> arg0)
    {
        mBuffs.Clear();
        if (arg0 != null)
        {
            mBuffs.AddRange(arg0.FindAll(b => b != null && b.CanBuffDisplay()));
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
