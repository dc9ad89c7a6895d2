/*
 * A child dialog that presents the skill whose id the help hint manager holds as its guide skill:
 * name, description, type, icon, branch position sprite and an action preview. Hiding it sets the
 * guide skill back to -1. Confirm closes it together with the DlgGuidNewSkillCtrl panel, and Check
 * closes it and opens the skill main dialog.
 */
using LANRAREL;
using UnityEngine;

public class DlgGuidNewSkill : DlgChild
{
    public UISprite _skillSp;
    public UILabel _skillName;
    public UILabel _skillDesc;
    public GameObject _main;
    public UILabel _skillType;
    public UISprite _skillPosSp;
    public DlgButton _comfirmBtn;
    public DlgButton _checkBtn;

    public DlgSkillPreview _preview;

    public override void OnInit()
    {
        base.OnInit();
        if (null != _comfirmBtn)
        {
            _comfirmBtn.SetOnClickCallback(ComfirmClickHandler);
        }
        if (null != _checkBtn)
        {
            _checkBtn.SetOnClickCallback(CheckClickHandler);
        }
    }

    public override void OnShow()
    {
        base.OnShow();
        // Without the manager, or when no skill is created from the id, the labels keep their
        // previous text.
        if (UEGlobal.GetHelpHintMan() == null)
        {
            return;
        }
        UESkill HintSkill = UESkill.CreateSkill(UEGlobal.GetHelpHintMan().GetGuideSkill());
        if (HintSkill == null)
        {
            return;
        }

        string Desc = string.Empty;
        string UpgradeNeedDesc = string.Empty;
        string Name = string.Empty;
        string TypeName = string.Empty;
        string ActionName = string.Empty;
        string Branch = string.Empty;
        string Text = string.Empty;
        bool IsAttack;

        HintSkill.GetDesc(out Desc, out UpgradeNeedDesc, out Name, out TypeName, out ActionName, out Branch, out IsAttack, out Text);
        _skillName.text = Name;
        _skillDesc.text = Desc;
        _skillType.text = TypeName;
        UEUITools.SetSpriteName(_skillSp, HintSkill.GetIconName(), UEUITools.SpriteSetType.None);
        // Branch strings "0" to "4" pick position sprites 1 to 5. Example: "2" selects
        // skill_skillposition3_ico. Any other value leaves the sprite unchanged.
        switch (Branch)
        {
            case "0":
                _skillPosSp.spriteName = "skill_skillposition1_ico";
                break;
            case "1":
                _skillPosSp.spriteName = "skill_skillposition2_ico";
                break;
            case "2":
                _skillPosSp.spriteName = "skill_skillposition3_ico";
                break;
            case "3":
                _skillPosSp.spriteName = "skill_skillposition4_ico";
                break;
            case "4":
                _skillPosSp.spriteName = "skill_skillposition5_ico";
                break;
        }

        if (!string.IsNullOrEmpty(ActionName))
            _preview.PlayActionName(ActionName);
        else
        {
            // With no action name, the preview uses the host's own branch and the skill's Branch
            // parsed as an integer; int.Parse throws if Branch is not an integer string.
            UEHostPlayer player = UEGlobal.GetHostPlayer();
            if (player != null)
                _preview.PlaySkillPreview(player.Branch, int.Parse(Branch), 0);
        }
    }

    public override void OnHide()
    {
        base.OnHide();
        if (UEGlobal.GetHelpHintMan() != null)
            UEGlobal.GetHelpHintMan().SetGuideSkill(-1);
    }

    void ComfirmClickHandler()
    {
        Close();
        // Also closes the parent control panel, so the preview child it showed goes away with it.
        UEGlobal.GetUIMan().GetDialog<DlgGuidNewSkillCtrl>().Close();
    }

    void CheckClickHandler()
    {
        Close();
        UEGlobal.GetUIMan().OpenDialog<DlgSkillMain>();
    }
}
