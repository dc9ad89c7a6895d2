/// <summary>
/// One skill of the skill window's list: its icon and level, greyed when it is not of the current
/// branch. SkillData is the rune it shows, null until Init gives one.
/// </summary>
public class DlgSkillCell : DlgGridCell
{
    public UISprite _icon;
    public UILabel _levelLabel;

    public UESkillRune SkillData;

    public void Init(UESkillRune skillRune, bool isCurBranch)
    {
        SkillData = skillRune;

        if (_icon != null)
        {
            _icon.gameObject.SetActive(skillRune != null);
            if (skillRune != null)
            {
                UEUITools.SetSpriteName(_icon, UESkill.GetIconName((uint)skillRune.GetSkillID()));
            }
        }

        if (_levelLabel != null)
        {
            _levelLabel.text = skillRune != null ? UIUtility.GetLevelText(skillRune.GetSkillLevel()) : string.Empty;
        }

        SetGray(!isCurBranch);
    }

    public bool IsDataInited()
    {
        return SkillData != null;
    }
}
