/*
 * Handles server replies for skill learning, rune activation and skill branches. Each reply
 * updates UESkillRuneMan or the host player, then refreshes the shortcut bar and any open skill
 * dialogs. RegistGSCmdSkillRune binds the four handlers to their command types.
 */
using UnityEngine;

/// <summary>
/// 技能符文、技能树相关协议
/// </summary>
public class UEGSCmdSkillRune
{
    public static int On_GSCmd_BATCH_LEARN_SKILL_RE(UEGSCmd gsCmd)
    {
        UEGSS2CBatchLearnSkillRe recv = gsCmd as UEGSS2CBatchLearnSkillRe;

        var mgr = UEGlobal.GetSkillRuneMan();
        if (mgr != null)
        {
            // Pairs are applied in array order, each with its base_level; the dialog refresh below
            // runs even when the manager is missing.
            for (int i = 0; i < recv.learn_pair.Length; i++)
            {
                mgr.LearnSkill(recv.learn_pair[i].skill_id, recv.learn_pair[i].base_level);
            }
        }

        DlgSkillActive dlg = UEGlobal.GetUIMan().GetDialog<DlgSkillActive>();
        if (dlg != null)
            dlg.UpdateShow();

        return 0;
    }

    public static int On_GSCmd_ACTIVATE_RUNE_SKILL_RE(UEGSCmd gsCmd)
    {
        UEGSS2CActivateRuneSkillRe recv = gsCmd as UEGSS2CActivateRuneSkillRe;

        UESkillRuneMan runeMan = UEGlobal.GetSkillRuneMan();
        if (runeMan != null)
        {
            runeMan.ActivateRuneSkill(recv.skill_type,recv.skill_id);
        }

        DlgSkillActive dlg = UEGlobal.GetUIMan().GetDialog<DlgSkillActive>();
        if (dlg != null)
        {
            dlg.PlayActiveRuneTween();
            dlg.UpdateShow();
        }
        // The index passed is skill_type + 1, so skill_type 2 gives 3; this runs whether or not
        // the rune manager or dialog exists.
        UEShortcutMan.Get().CreateNormalSkillShortcut(recv.skill_type + 1);
        return 0;
    }

    public static int On_GSCmd_SWITCH_BRANCH_RE(UEGSCmd gsCmd)
    {
        UEGSS2CSwitchBranchRe recv = gsCmd as UEGSS2CSwitchBranchRe;
        // A nonzero ret returns 1 at once and leaves the branch, the effects and the dialog
        // untouched; success continues and returns 0.
        if (recv.ret != 0)
        {
            return 1;
        }

        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host != null)
        {
            host.Branch = recv.branch;
            // After the branch is set, the effect manager is released when present and the
            // element-power dialog reloads its data for the new profession and branch pair.
            if (BelraVex.BelraVexRoot.EffectMan != null)
                BelraVex.BelraVexRoot.EffectMan.Release();

            DlgElementPowerShow dlg = UEGlobal.GetUIMan().GetDialog<DlgElementPowerShow>();
            if(dlg != null)
                dlg.InitResData(host.Profession, host.Branch);
        }
        return 0;
    }

    public static int On_GSCmd_BRANCH_DATA(UEGSCmd gsCmd)
    {
        UEGSS2CBranchData recv = gsCmd as UEGSS2CBranchData;

        var runeMan = UEGlobal.GetSkillRuneMan();
        if(runeMan != null)
            runeMan.OnCmdBranchData(recv);

        //匹配激活技能快捷栏
        for(int i=0;i<6;i++) //六个激活技能栏
        {
            // Runs after the rune manager has stored the branch data, rebuilding indexes 0 through
            // 5 whether or not that manager exists.
            UEShortcutMan.Get().CreateNormalSkillShortcut(i);
        }

        DlgSkillActive dlg = UEGlobal.GetUIMan().GetDialog<DlgSkillActive>();
        if(dlg != null)
            dlg.SelectCurBranch();

        return 0;
    }

    //技能符文、技能树协议
    public static void RegistGSCmdSkillRune(UEGSCmdHandler handler)
    {
        if (handler == null)
        {
            return;
        }

        handler.RegisterCmdHandler(UENetDef.GSCmdType.GSCmd_BATCH_LEARN_SKILL_RE, On_GSCmd_BATCH_LEARN_SKILL_RE);
        handler.RegisterCmdHandler(UENetDef.GSCmdType.GSCmd_ACTIVATE_RUNE_SKILL_RE, On_GSCmd_ACTIVATE_RUNE_SKILL_RE);
        handler.RegisterCmdHandler(UENetDef.GSCmdType.GSCmd_SWITCH_BRANCH_RE, On_GSCmd_SWITCH_BRANCH_RE);
        handler.RegisterCmdHandler(UENetDef.GSCmdType.GSCmd_BRANCH_DATA, On_GSCmd_BRANCH_DATA);
    }
}
