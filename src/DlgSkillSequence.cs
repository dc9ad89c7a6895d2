using System.Collections.Generic;

/// <summary>
/// The skills of a shortcut's sequence, in the order they follow; the skill being cast is selected.
/// A skill of the sequence that stops hides it.
/// </summary>
public class DlgSkillSequence : DlgChild
{
    public DlgScrollView _skillView;

    private List<int> mSkillIds = new List<int>();

    public void ShowSkillSeq(UEShortcutSkill shortcutSkl, int skill)
    {
        mSkillIds.Clear();
        if (shortcutSkl != null)
        {
            foreach (RuneSkillCell cell in shortcutSkl.GetShortcutCellDic().Values)
            {
                mSkillIds.Add(cell.skillId);
            }
        }
        Show();
        if (_skillView != null)
        {
            _skillView.Init(mSkillIds.Count, OnSkillCellCreate);
            _skillView.UpdateView();
            _skillView.SelectCell(mSkillIds.IndexOf(skill), false);
        }
    }

    public void StopSkill(int idSkill)
    {
        if (mSkillIds.Contains(idSkill))
        {
            Hide();
        }
    }

    private void OnSkillCellCreate(DlgGridCell cell, int index)
    {
        UILabel name = cell.GetCellComponent<UILabel>(0);
        if (name != null)
        {
            name.text = UESkill.GetSkillName((uint)mSkillIds[index]);
        }
    }
}
