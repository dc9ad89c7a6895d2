using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The host's skills of one kind, one cell a skill with its name and level; the skill just learnt
/// is selected and the upgrade effect plays.
/// </summary>
public abstract class DlgSkillLevelList : DlgPanel
{
    public DlgScrollView _skillView;
    public GameObject _upgradeEffect;

    private List<int> mSkillIds = new List<int>();
    private Dictionary<int, int> mSkillMap;

    public void PlayUpgradeEffect(ushort skill_id)
    {
        int index = mSkillIds.IndexOf(skill_id);
        if (_skillView != null && index >= 0)
        {
            _skillView.SelectAndScrollToCell(index);
        }
        if (_upgradeEffect != null)
        {
            _upgradeEffect.SetActive(false);
            _upgradeEffect.SetActive(true);
        }
    }

    // The skills and levels that the manager keeps.
    protected void ShowSkills(UEPassiveSkillMan man)
    {
        mSkillMap = man == null ? null : man.GetSkillMap();
        mSkillIds.Clear();
        if (mSkillMap != null)
        {
            mSkillIds.AddRange(mSkillMap.Keys);
        }
        if (_skillView != null)
        {
            _skillView.Init(mSkillIds.Count, OnSkillCellCreate);
            _skillView.UpdateView();
        }
    }

    private void OnSkillCellCreate(DlgGridCell cell, int index)
    {
        int skillId = mSkillIds[index];
        UILabel name = cell.GetCellComponent<UILabel>(0);
        UILabel level = cell.GetCellComponent<UILabel>(1);
        if (name != null)
        {
            name.text = UESkill.GetSkillName((uint)skillId);
        }
        if (level != null)
        {
            level.text = UIUtility.GetLevelText(mSkillMap[skillId]);
        }
    }
}
