/*
 * Puts any host player into prepare-fighting state, then shows the skill preview and new-skill
 * child dialogs.
 */
using UnityEngine;

public class DlgGuidNewSkillCtrl : DlgPanel
{
    public override void OnInit()
    {
        base.OnInit();
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host != null)
            host.EnterPrepareFighting();
        GetDialog<DlgSkillPreview>().Show();
        GetDialog<DlgGuidNewSkill>().Show();
    }
}
