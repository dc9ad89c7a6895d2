using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The host's blood skills, one cell a skill with its name and level, and his spare skill points;
/// the skill just learnt is selected and the upgrade effect plays.
/// </summary>
public class DlgSkillBlood : DlgPanel
{
    public DlgScrollView _skillView;
    public GameObject _upgradeEffect;
    public UILabel _spareLabel;

    private List<int> mSkillIds = new List<int>();
    private Dictionary<int, int> mSkillMap;

    public override void OnShow()
    {
        base.OnShow();
        UpdateShow();
    }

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

    public void UpdateShow()
    {
        UESkillBloodMan man = UEGlobal.GetSkillBloodMan();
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
        if (_spareLabel != null)
        {
            _spareLabel.text = man == null ? "0" : man.SpareSkillData.ToString();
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
