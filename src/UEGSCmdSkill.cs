/*
 * Receives game-server skill commands, casts each to its concrete message type, and hands it to
 * whatever client object it concerns. The target is the host player, another player or an NPC
 * chosen by sender ID, or else the skill, rune and blood managers and any open dialogs. A lookup
 * that returns null makes that step silently skip, and every handler returns 0. RegistGSCmdSkill
 * binds each handler to its command type on a UEGSCmdHandler, so it must run before these messages
 * can be dispatched.
 */
using UnityEngine;

////////////////////////////////////////////////////////////////////////////////////////////////////////
public class UEGSCmdSkill
{
    ////////////////////////////////////////////////////////////////////////////////////////////////////////
    public static int On_GSCmd_OBJECT_PERFORM_SKILL(UEGSCmd gsCmd)
    {
        //////////////////////////////////////////////////////////////////////////
        UEGSS2CObjPerformSkill msg = gsCmd as UEGSS2CObjPerformSkill;
        // The sender ID picks the route: it is matched against the host ID first, then classified
        // by UENetDef.IsPlayerID and IsNPCID; an ID that passes none of these is dropped.
        long objId = msg.who;

        // Tested first so the host's own skill goes to its skillHandeler and never reaches the
        // other-player lookup in the else branch.
        if (objId == UEGlobal.GetHostPlayerID())
        {
            UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
            if (hostPlayer != null)
            {
                hostPlayer.skillHandeler.OnCmd_ObjectPerformSkill(msg);
            }
        }
        else
        {
            if (UENetDef.IsPlayerID(objId))
            {
                // Every lookup in this file passes 0 and false; a null result drops the message
                // without error.
                UEElsePlayer elsePlayer = UEGlobal.GetElsePlayer(objId, 0, false);
                if (elsePlayer != null)
                {
                    elsePlayer.OnCmd_ObjectPerformSkill(msg);
                }
            }
            else if (UENetDef.IsNPCID(objId))
            {
                UENPC npc = UEGlobal.GetNPC(objId, 0, false);
                if (npc != null)
                {
                    npc.OnCmd_ObjectPerformSkill(msg);
                }
            }
        }
        return 0;
    }
    
    //前摇中断技能协议
    public static int On_GSCmd_INTERRUPT_SKILL(UEGSCmd gsCmd)
    {
        //////////////////////////////////////////////////////////////////////////
        UEGSS2CInterruptSkill msg = gsCmd as UEGSS2CInterruptSkill;
        // Routed exactly like the perform-skill message; only the method called on the target
        // differs.
        long objid = msg.who;

        if (objid == UEGlobal.GetHostPlayerID())
        {
            // As in the other handlers, the message is skipped when the host player does not exist.
            UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
            if (hostPlayer != null)
            {
                hostPlayer.skillHandeler.OnCmd_InterruptSkill(msg);
            }
        }
        else
        {
            if (UENetDef.IsPlayerID(objid))
            {
                UEElsePlayer player = UEGlobal.GetElsePlayer(objid, 0, false);
                if (player != null)
                {
                    player.OnCmd_InterruptSkill(msg);
                }
            }
            else if (UENetDef.IsNPCID(objid))
            {
                UENPC npc = UEGlobal.GetNPC(objid, 0, false);
                if (npc != null)
                {
                    npc.OnCmd_InterruptSkill(msg);
                }
            }
        }
        return 0;
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////////
    public static int On_GSCmd_SKILL_MOVE_NOTIFY(UEGSCmd gsCmd)
    {
        //////////////////////////////////////////////////////////////////////////
        UEGSS2CSkillMoveNotify msg = gsCmd as UEGSS2CSkillMoveNotify;
        long who = msg.who;

        // Unlike the perform and interrupt routers, the host case calls OnCmdSkillMoveNotify on
        // the player itself rather than on its skillHandeler.
        if (who == UEGlobal.GetHostPlayerID())
        {
            UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
            if (hostPlayer != null)
            {
                hostPlayer.OnCmdSkillMoveNotify(msg);
            }   
        }
        else
        {
            if (UENetDef.IsPlayerID(who))
            {
                UEElsePlayer elsePlayer = UEGlobal.GetElsePlayer(who, 0, false);
                if (elsePlayer != null)
                {
                    elsePlayer.OnCmdSkillMoveNotify(msg);
                }
            }
            else if (UENetDef.IsNPCID(who))
            {
                UENPC npc = UEGlobal.GetNPC(who, 0, false);
                if (npc != null)
                {
                    npc.OnCmdSkillMoveNotify(msg);
                }
            }
        }
        return 0;
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////////
    public static int On_GSCmd_SKILL_CAST_ERROR(UEGSCmd gsCmd)
    {
        //////////////////////////////////////////////////////////////////////////
        UEGSS2CSkillCastError msg = gsCmd as UEGSS2CSkillCastError;

        // The raw reason is cast to the enum for both logging and branching; the log shows the
        // number followed by the enum name, or the number twice if it is not a defined member.
        ERROR_CAST_SKILL errorCode = (ERROR_CAST_SKILL)msg.reason;
        BelraVex.UELogMan.LogError("Cast Skill Error: " + msg.reason + " : " + errorCode, BelraVex.LoggerFile.LF_DEFAULT);

        // Every reaction after the log line needs the host player; without it only the error is
        // logged.
        UEHostPlayer player = UEGlobal.GetHostPlayer();
        if (player != null)
        {
            // For REASON_NOT_ON_GROUND, and only while the robot exists and reports IsRunning, a
            // message is posted to the game run with all remaining arguments zero.
            if (errorCode == ERROR_CAST_SKILL.REASON_NOT_ON_GROUND)//释放技能失败
            {
                UERobot robot = UEGlobal.GetRobot();
                if(robot != null && robot.IsRunning())
                {
                    UEGameRun run = UEGlobal.GetGameRun();
                    if(run != null)
                        run.PostMessage(204, 0, 0, 0, 0, 0);
                }
            }

            // Raises EVENT_INTERRUPT_SKILL only when the FSM is in the enchant state and
            // CurCastSkill is zero or negative; with a positive CurCastSkill the state is left as
            // is.
            if (player.FSM.GetCurStateAs_Enchant() != null && player.FSM.CurCastSkill <= 0)
            {
                player.FSM.OnEvent(EVENT_ID.EVENT_INTERRUPT_SKILL);
            }

            // ShowQTE is called only while the player is in QTE state and the failed skill ID
            // equals the last skill sent from QTE, e.g. lastSendQTESkillId 12 and idSkill 12.
            if (player.InQTEState && player.QTEMan.lastSendQTESkillId == msg.idSkill)
            {
                player.QTEMan.ShowQTE();
            }
        }

	    return 0;
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////////
    public static int On_GSCmd_PLAYER_EXTRA_SKILL(UEGSCmd gsCmd)
    {
        //////////////////////////////////////////////////////////////////////////
        UEGSS2CPlayerExtraSkill msg = gsCmd as UEGSS2CPlayerExtraSkill;

        // The learned skill is recorded in two places, the host user's skill manager and the rune
        // manager, each updated independently when present; the active-skill dialog refreshes
        // afterwards either way.
        UEHostUser user = UEGlobal.GetHostUser();
        if (user != null)
        {
            user.UserSkillMan.OnHostLearnSkill(msg.skill_id, msg.skill_lvl);
        }

        UESkillRuneMan skillMan = UEGlobal.GetSkillRuneMan();
        if (skillMan != null)
        {
            skillMan.LearnSkill(msg.skill_id, msg.skill_lvl);
        }

        DlgSkillActive dlg = UEGlobal.GetUIMan().GetDialog<DlgSkillActive>();
        if (dlg != null)
            dlg.UpdateShow();

        return 0;
    }

    //天赋血脉协议回复
    public static int On_GSCmd_BLOOD_PERFUSION_RE(UEGSCmd gsCmd)
    {
        //////////////////////////////////////////////////////////////////////////
        UEGSS2CBloodPerfusionInfo msg = gsCmd as UEGSS2CBloodPerfusionInfo;

        // The dialog is updated before the blood manager, and UESkill.OnPerfusionData runs even
        // when both lookups return null.
        DlgSkillPerfusion uiDlg = UEGlobal.GetUIMan().GetDialog<DlgSkillPerfusion>();
        if (uiDlg != null)
            uiDlg.OnBloodPerfusionCmd(msg);

        UESkillBloodMan skillBloodMan = UEGlobal.GetSkillBloodMan();
        if (skillBloodMan != null)
            skillBloodMan.OnBloodPerfusionCmd(msg);

        UESkill.OnPerfusionData(msg);
        return 0;
    }

    public static int On_GSCmd_BLOOD_PERFUSION_ALL_RE(UEGSCmd gsCmd)
    {
        //////////////////////////////////////////////////////////////////////////
        UEGSS2CBloodPerfusionInfoAll msg = gsCmd as UEGSS2CBloodPerfusionInfoAll;

        // InitSkillPerfusion runs before UESkill.OnPerfusionAllData receives the full set; unlike
        // the single-entry reply, the blood manager is given no message data here.
        UESkillBloodMan skillBloodMan = UEGlobal.GetSkillBloodMan();
        if (skillBloodMan != null)
            skillBloodMan.InitSkillPerfusion();

        UESkill.OnPerfusionAllData(msg);
        return 0;
    }

    //技能
    public static void RegistGSCmdSkill(UEGSCmdHandler handler)
    {
        // A null handler makes registration a no-op instead of throwing.
        if (handler == null)
        {
            return;
        }

        // The dispatcher calls each method with the base UEGSCmd, which the handler converts with
        // an as-cast to the message type bound here.
        handler.RegisterCmdHandler(UENetDef.GSCmdType.GSCmd_OBJECT_PERFORM_SKILL, On_GSCmd_OBJECT_PERFORM_SKILL);
        handler.RegisterCmdHandler(UENetDef.GSCmdType.GSCmd_INTERRUPT_SKILL, On_GSCmd_INTERRUPT_SKILL);
        handler.RegisterCmdHandler(UENetDef.GSCmdType.GSCmd_SKILL_MOVE_NOTIFY, On_GSCmd_SKILL_MOVE_NOTIFY);
        handler.RegisterCmdHandler(UENetDef.GSCmdType.GSCmd_SKILL_CAST_ERROR, On_GSCmd_SKILL_CAST_ERROR);
        handler.RegisterCmdHandler(UENetDef.GSCmdType.GSCmd_PLAYER_EXTRA_SKILL, On_GSCmd_PLAYER_EXTRA_SKILL);
        handler.RegisterCmdHandler(UENetDef.GSCmdType.GSCmd_BLOOD_PERFUSION_RE, On_GSCmd_BLOOD_PERFUSION_RE);
        handler.RegisterCmdHandler(UENetDef.GSCmdType.GSCmd_BLOOD_PERFUSION_ALL_RE, On_GSCmd_BLOOD_PERFUSION_ALL_RE);
    }
}
