/*
 * Casts the host player's skills on the client and handles the server's replies to those casts. A
 * cast request passes a readiness gate, resolves a target id and a magic position, and is checked
 * against host state, cooldown, MP, target and range. It is then either sent to the server or,
 * when only range fails, turned into a move-then-cast instruction on the host FSM. The server's
 * perform and interrupt commands update shortcut cooldowns, the progress bar, the skill-sequence
 * dialog and the FSM's current cast skill. Reachable positions are found by stepping along the
 * ground with vertical AABB traces and a 45-degree slope limit.
 */
using UnityEngine;
using System.Collections.Generic;

using UEngine;

/// <summary>
/// Each instance works for the one host player given to the public constructor; the private
/// parameterless constructor keeps outside code from building one without it.
/// </summary>
public class UEHostSkillHandler
{
    protected UEHostPlayer hostPlayer;

    protected bool m_bInComboState;
    protected int m_iCurHitCount;
    /// <summary>
    /// Combo damage total: OnAttackDamage adds to it only while m_bInComboState is true or
    /// m_iCurHitCount is positive.
    /// </summary>
    protected int m_fTotalComboAtkDmg;

    private UEHostSkillHandler() { }

    public UEHostSkillHandler(UEHostPlayer hostPlayer)
    {
        this.hostPlayer = hostPlayer;
    }

    #region cast_skill
    /// <summary>
    /// Public entry point: showHint is passed down to the target judges, and when set it also turns
    /// the final result code into a notify through HintSkillCastRet.
    /// </summary>
    public void CastSkill(int idSkill, bool isIgnoreInnerCnt = false, int qteLevel = 0, bool showHint = false)
    {
        CHK_CAST_RET ret = DoCastSkill(idSkill, isIgnoreInnerCnt, qteLevel, showHint);
        if (showHint)
            HintSkillCastRet(ret);
    }

    /// <summary>
    /// The target id starts at 0 and the position at INVALID_POS, and RefreshSkillTargetAndPos
    /// fills them in. SELECT_NONE skills keep those defaults, and the later checks skip both for
    /// them.
    /// </summary>
    private CHK_CAST_RET DoCastSkill(int idSkill, bool isIgnoreInnerCnt = false, int qteLevel = 0, bool showHint = false)
    {
        CHK_CAST_RET ret = CHK_CAST_RET.CHK_OK;
        int tmp_id = idSkill;
        if (!hostPlayer.CanDo(UEHostPlayer.CANDO_WORK.CASTSKILL) || UEGlobal.GetHostUser() == null)
            return CHK_CAST_RET.CAST_NOTCAST_THISTIME;

        UESkill skill = null;
        UEHostUserSkill userSM = UEGlobal.GetHostUser().UserSkillMan;
        if (userSM != null) skill = userSM.GetPositiveSkillByID(tmp_id);
        if (skill == null) return CHK_CAST_RET.CHK_INVALID_SKILL;

        long idTarget = 0;
        Vector3 pos = UEGlobal.INVALID_POS;
        RefreshSkillTargetAndPos(skill, ref idTarget, ref pos, showHint);
        ret = CheckSkillCastCondition(skill, pos, idTarget, showHint);
        // Only CHK_OK sends the cast. CHK_TARGET_TOOFAR becomes a trace cast, and every other
        // failure code is returned unchanged so the caller can hint it.
        if (ret == CHK_CAST_RET.CHK_OK)
        {
            ret = InnerCastSkill(true, skill, idTarget, pos, isIgnoreInnerCnt, qteLevel);
        }
        else if (ret == CHK_CAST_RET.CHK_TARGET_TOOFAR)
        {
            // Example: the target is valid but beyond cast range. If the FSM handles
            // EVENT_HP_TRACE, the result is CAST_OK_TRACECAST and the cast happens after the
            // approach move.
            ret = DoSkillTraceCast(skill, idTarget) ? CHK_CAST_RET.CAST_OK_TRACECAST : CHK_CAST_RET.CAST_TRACECAST_FAIL;
        }
        return ret;
    }

    /// <summary>
    /// The two switches share no cases, so at most one sets a tip. The first covers host-state
    /// codes, with wrong-state, need-target and dead showing nothing on purpose. The second covers
    /// skill, vehicle and generic failures. Codes listed in neither, such as cooling, not enough MP
    /// or too far, leave the tip empty, so nothing is shown.
    /// </summary>
    private void HintSkillCastRet(CHK_CAST_RET ret)
    {
        string szTip = string.Empty;
        switch (ret)
        {
            case CHK_CAST_RET.CHK_POS_INVALID: szTip = UEGlobal.GetString("CHK_CAST_RET_CHK_POS_INVALID"); break;
            case CHK_CAST_RET.CHK_HOST_STUN: szTip = UEGlobal.GetString("CHK_CAST_RET_CHK_HOST_STUN"); break;
            case CHK_CAST_RET.CHK_WRONG_SKLCASTSTATE:
            case CHK_CAST_RET.CHK_NEED_TARGET:
            case CHK_CAST_RET.CHK_HOST_DEAD:
                break;
            case CHK_CAST_RET.CHK_HOST_SILENT: szTip = UEGlobal.GetString("CHK_CAST_RET_CHK_HOST_SILENT"); break;
            case CHK_CAST_RET.CHK_HOST_FIGHT: szTip = UEGlobal.GetString("CHK_CAST_RET_CHK_HOST_FIGHT"); break;
            default: break;
        }
        switch (ret)
        {
            case CHK_CAST_RET.CHK_INVALID_SKILL: szTip = UEGlobal.GetString("CHK_CAST_RET_CHK_INVALID_SKILL"); break;
            case CHK_CAST_RET.CAST_NOTCAST_THISTIME: szTip = UEGlobal.GetString("CHK_CAST_RET_CAST_NOTCAST_THISTIME"); break;
            case CHK_CAST_RET.CHK_VEHICLE_LIMIT: szTip = UEGlobal.GetString("CHK_CAST_RET_CHK_VEHICLE_LIMIT"); break;
            case CHK_CAST_RET.CHK_FAILED: szTip = UEGlobal.GetString("CHK_CAST_RET_CHK_FAILED"); break;
            default: break;
        }
        if (!string.IsNullOrEmpty(szTip))
            UEGlobal.ShowNotify(szTip, DlgTipMan.MessageType.ERROR, false);
    }

    // normalize target && magicpos
    private void RefreshSkillTargetAndPos(UESkill skill, ref long idTarget, ref Vector3 pos, bool showHint)
    {
        if (skill == null) return;
        // For skills without target selection, idTarget stays 0 and pos stays INVALID_POS.
        if (skill.GetSelectType() == GNETSKILL.SKILL_SELECT_TYPE.SELECT_NONE) return;

        // During QTE the boss being broken overrides the normal selection. Outside QTE, a zero or
        // negative selection falls back to the UC-selected target.
        if (hostPlayer.InQTEState)
            idTarget = hostPlayer.BreakBossID;
        // Outside the QTE state the selected target is used.
        else
            idTarget = hostPlayer.GetSelTarget();
        if (idTarget <= 0) idTarget = hostPlayer.GetUCSelTarget();
        // Damage skills with no target, or one that fails the attack judge, take
        // AutoSelectTarget's pick and UC-select it when it is non-zero. Bless skills fall back to
        // the host's own CID. Skills of any other class keep the id unchanged.
        if (skill.InDamageClass())
        {
            if (idTarget == 0 || hostPlayer.AttackableJudgeByID(idTarget, GNETSKILL.SKILL_TYPE.TYPE_COUNT, showHint) != UEObjectDef.TARGET_JUDGE.JUDGE_OK)
            {
                idTarget = AutoSelectTarget();
                if (idTarget != 0)
                    hostPlayer.UCSelectTarget(idTarget, false);
            }
        }
        else
        {
            if (skill.InBlessClass())
            {
                if (idTarget == 0 || hostPlayer.BlessableJudgeByID(idTarget) != UEObjectDef.TARGET_JUDGE.JUDGE_OK)
                {
                    idTarget = hostPlayer.CID;
                }
            }
        }

        pos = UEObjectUtil.GetObjPosAsSkillTarget(idTarget);
        // Non-joystick skills that move to the target position stop short of it by both touch
        // radii, and a position the host cannot reach is made invalid; joystick skills take the
        // branch below.
        if (skill.GetSelectType() != GNETSKILL.SKILL_SELECT_TYPE.SELECT_STICK && skill.IsSkillHasMoveByType(GNETSKILL.SKILLMOVE_TYPE.MOVE_TO_TARGET_POS))
        {
            if (pos != UEGlobal.INVALID_POS)
            {
                UEObject targetObj = UEGlobal.GetObject(idTarget, 0, false);
                if (targetObj != null)
                {
                    // Example: host touch radius 0.5 plus target radius 1.0 gives an offset of
                    // 1.5, so the probe stops 1.5 units short of the target's position.
                    float offset = hostPlayer.TouchRadius + targetObj.TouchRadius;
                    int iCheckRet = CheckNearestPosHostCanReachTo(ref pos, offset);
                    // Only result 1, meaning the full distance was walkable, keeps the clipped
                    // position. Results 0 and -1 set it to INVALID_POS, which makes
                    // CheckSkillCastCondition return CHK_POS_INVALID.
                    if (iCheckRet != 1)
                    {
                        pos = UEGlobal.INVALID_POS;
                        BelraVex.UELogMan.LogError("invalid pos skill cast fail, id = " + skill.GetSkillID());
                    }
                }
            }
        }
        else
        {
            // Joystick move skills aim at the host position plus the flattened push direction
            // times the first matching process's maximum move distance. Example: push (3,0,4)
            // normalizes to (0.6,0,0.8), and with distance 5 the aim is host + (3,0,4). The
            // probe's return is ignored, so a blocked path shortens the move instead of
            // invalidating it. If no process has this move type, pos stays INVALID_POS.
            if (skill.GetSelectType() == GNETSKILL.SKILL_SELECT_TYPE.SELECT_STICK &&
                skill.IsSkillHasMoveByType(GNETSKILL.SKILLMOVE_TYPE.MOVE_TO_JOYSTICK_DIR))
            {
                pos = UEGlobal.INVALID_POS;
                for (int i = 0; i < skill.GetEssence().process_id.Length; i++)
                {
                    SkillExpTypes.SKILL_PROCESS process = skill.GetProcessByIndex(i);
                    if (process == null) continue;
                    if (process.move_type == (byte)GNETSKILL.SKILLMOVE_TYPE.MOVE_TO_JOYSTICK_DIR)
                    {
                        Vector3 pushDir = GetSkillPushDir();
                        pushDir.y = 0;
                        pushDir.Normalize();
                        float moveDis = (float)SkillExpressionMan.Instance.GetNumByID(process.exp_move_dis_max, null);
                        pos = hostPlayer.GetPos() + pushDir * moveDis;
                        CheckNearestPosHostCanReachTo(ref pos, hostPlayer.TouchRadius);
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Walks from the host toward targetPos along a horizontal direction, covering the MagnitudeH
    /// distance minus offset in 0.8-unit steps and snapping each step to the ground. It returns 1
    /// with targetPos set to the final grounded point when every step passes. It returns 0 with
    /// targetPos set to the last good point when a step finds no ground or is too steep. It returns
    /// -1 with targetPos unchanged when no remainder is left after the full steps. A zero remaining
    /// distance returns 1 at once without moving targetPos.
    /// </summary>
    private int CheckNearestPosHostCanReachTo(ref Vector3 targetPos, float offset)
    {
        Vector3 dir = targetPos - hostPlayer.GetPos();
        float dist = BelraVex.UEMathUtil.MagnitudeH(dir);
        float distDelta = dist - offset;
        dir.y = 0;
        dir.Normalize();
        // A negative remainder means the host is already inside the offset, so the probe walks
        // away from the target by the shortfall. Example: distance 1.0 with offset 1.5 walks 0.5
        // backwards.
        if (distDelta < 0)
        {
            dir *= -1;
            distDelta *= -1;
        }
        else if (distDelta == 0)
        {
            return 1;
        }

        float DistanceQuantum = 0.8f;
        float distProcessed = 0;
        Vector3 nearestPointPos = hostPlayer.GetPos();
        bool bGetResult = false;
        // Example: remainder 2.0 takes steps to 0.8 and 1.6 here, because 1.6 + 0.8 is not below
        // 2.0. The final 0.4 is then covered by the remainder step below. Each step starts from
        // the previous grounded point, so height follows the terrain.
        while (distProcessed + DistanceQuantum < distDelta)
        {
            distProcessed += DistanceQuantum;
            Vector3 stepMove = dir * DistanceQuantum;
            Vector3 stepDest = nearestPointPos + stepMove;
            if (GetHostGroundHeight(ref stepDest))
            {
                if (!CheckTwoPosCanMove(nearestPointPos, stepDest))
                {
                    bGetResult = true;
                    break;
                }
                else
                {
                    nearestPointPos = stepDest;
                }
            }
            else
            {
                bGetResult = true;
                break;
            }

        }
        if (bGetResult)
        {
            targetPos = nearestPointPos;
            return 0;
        }
        else
        {
            if (distDelta > distProcessed)
            {
                Vector3 stepMove = dir * (distDelta - distProcessed);
                Vector3 stepDest = nearestPointPos + stepMove;
                if (GetHostGroundHeight(ref stepDest))
                {
                    if (!CheckTwoPosCanMove(nearestPointPos, stepDest))
                    {
                        targetPos = nearestPointPos;
                        return 0;
                    }
                    else
                    {
                        targetPos = stepDest;
                        return 1;
                    }
                }
                else{
                    targetPos = nearestPointPos;
                    return 0;
                }

            }
            else
            {
                return -1;
            }
        }
    }
    /// <summary>
    /// Passable only when the vertical rise divided by the straight-line distance is below 0.707, a
    /// slope under 45 degrees. Example: a 0.8 step rising 0.5 gives about 0.53 and passes; rising
    /// 0.9 gives about 0.75 and blocks.
    /// </summary>
    private bool CheckTwoPosCanMove(Vector3 fromPos, Vector3 destPos)
    {
        float  yDis =  destPos.y - fromPos.y;
        if (yDis <= 0)
            yDis = -yDis;
       float distm = Vector3.Distance(fromPos, destPos);
       return yDis/distm < 0.707f ? true : false;
    }

    /// <summary>
    /// Raises pos by the host box's half height plus twice the step height, then runs a vertical
    /// AABB trace with the host's extents. It succeeds only on a hit whose normal has y of at least
    /// 0.707, and then moves pos down by the half height. Callers discard pos when this returns
    /// false.
    /// </summary>
    private bool GetHostGroundHeight(ref Vector3 pos)
    {
        Vector3 hitnormal = UEGlobal.INVALID_POS;
        Vector3 dest = pos;
        dest.y += hostPlayer.PlayerAABB.Extents.y + hostPlayer.MoveCD.StepHeight * 2;
        pos = dest;
        if (UECollision.VertAABBTrace(dest, hostPlayer.PlayerAABB.Extents, ref pos, ref hitnormal))
        {
            if (hitnormal.y >= 0.707f) // 45度
            {
                pos.y -= hostPlayer.PlayerAABB.Extents.y;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The checks run in a fixed order, and the first failure is the one reported. For example, a
    /// dead and silenced host gets CHK_HOST_DEAD, for which HintSkillCastRet shows no tip. The
    /// checks are: path-move state, silence, the IsIdle state, fighting, cooldown, MP, target, then
    /// position.
    /// </summary>
    private CHK_CAST_RET CheckSkillCastCondition(UESkill skill, Vector3 pos, long idTarget, bool showHint)
    {
        if (skill == null || skill.GetEssence() == null || UEGlobal.GetHostUser() == null)
            return CHK_CAST_RET.CHK_INVALID_SKILL;

        int skillID = skill.GetSkillID();
        UEHostUserSkill userSM = UEGlobal.GetHostUser().UserSkillMan;
        if (hostPlayer.IsDead())
            return CHK_CAST_RET.CHK_HOST_DEAD;

        if (hostPlayer.FSM != null && hostPlayer.FSM.GetCurStateAs_PathMove() != null)
            return CHK_CAST_RET.CHK_VEHICLE_LIMIT;

        if (hostPlayer.IsSilent() && !skill.CanCastInSilence()) return CHK_CAST_RET.CHK_HOST_SILENT;
        if (hostPlayer.IsIdle() && !skill.CanCastInStun()) return CHK_CAST_RET.CHK_HOST_STUN;
        if (hostPlayer.Fighting && !skill.CanCastInFight()) return CHK_CAST_RET.CHK_HOST_FIGHT;

        if (!skill.ReadyToCast())
            return CHK_CAST_RET.CHK_SKILL_COOLING;

        float fCastMPReq = skill.GetCastMPReq();
        // A requirement of zero or less skips the MP check entirely.
        if (fCastMPReq > 0 && hostPlayer.CurMP < fCastMPReq)
            return CHK_CAST_RET.CHK_NOTENOUGH_MP;

        if (skill.GetSelectType() != GNETSKILL.SKILL_SELECT_TYPE.SELECT_NONE &&
            skill.GetSelectType() != GNETSKILL.SKILL_SELECT_TYPE.SELECT_STICK)
        {
            CHK_CAST_RET valRet = ValidSkillTarget(skill, idTarget, showHint);
            if (valRet != CHK_CAST_RET.CHK_OK)
            {
                // For failures other than range, the select-none animation plays only when nothing
                // is selected. CHK_TARGET_TOOFAR is returned without it so DoCastSkill can start a
                // trace cast.
                if (valRet != CHK_CAST_RET.CHK_TARGET_TOOFAR && hostPlayer.GetSelTarget() <= 0)
                    hostPlayer.PlaySelectNoneAni();
                return valRet;
            }
        }
        // Any skill with a select type needs a valid position here, including SELECT_STICK skills
        // whose position RefreshSkillTargetAndPos left invalid.
        if (skill.GetSelectType() != GNETSKILL.SKILL_SELECT_TYPE.SELECT_NONE && pos == UEGlobal.INVALID_POS)
        {
            return CHK_CAST_RET.CHK_POS_INVALID;
        }
        return CHK_CAST_RET.CHK_OK;
    }

    private CHK_CAST_RET ValidSkillTarget(UESkill skill, long idTarget, bool showHint)
    {
        if (skill == null) return CHK_CAST_RET.CHK_INVALID_SKILL;
        int skillID = skill.GetSkillID();
        long idSelf = hostPlayer.CID;

        // 对辅助类目标，自身、NONE 选择即为自己
        UEObject targetObj = UEGlobal.GetObject(idTarget, 0, true);
        // For bless skills that select a target, self or no target passes at once. Any other
        // target passes unless AttackableJudge returns JUDGE_NOTOK; in that case the general
        // checks below run.
        if (skill.InBlessClass() && skill.IsSelectTargetSkill())
        {
            if (idTarget == idSelf || idTarget <= 0) return CHK_CAST_RET.CHK_OK;
            else if (idTarget > 0 && targetObj != null && hostPlayer.AttackableJudge(targetObj, skill.GetSkillType(), showHint) != UEObjectDef.TARGET_JUDGE.JUDGE_NOTOK)
            {
                idTarget = idSelf;
                return CHK_CAST_RET.CHK_OK;
            }
        }

        bool selectTar = skill.IsSelectTargetSkill();
        bool subObjCtrlSkl = skill.IsSubObjCtrlSkill();
        bool selfPetSkl = skill.IsSelfPetSkill();

        // Direction skills pass whatever the target. Skills that are not direction, select-target,
        // sub-object-control or self-pet skills end with CHK_FAILED.
        if (skill.IsDirSkill())
        {
            // 方向性技能无需选择目标也可释放
        }
        else if (selectTar || subObjCtrlSkl || selfPetSkl)
        {
            if (targetObj == null)
            {
                return CHK_CAST_RET.CHK_INVALID_TARGET;
            }
            bool hackSkl = false;
            bool consortiaSkl = false;

            // A select-target skill needs a positive id. When a skill is not select-target, its
            // sub-object-control or self-pet flag is rejected here with CHK_INVALID_SKILL.
            if (selectTar)
            {
                if (idTarget <= 0)
                {
                    return CHK_CAST_RET.CHK_NEED_TARGET;
                }
            }
            else
            {
                if (subObjCtrlSkl)
                {
                    return CHK_CAST_RET.CHK_INVALID_SKILL;
                }
                if (selfPetSkl)
                {
                    return CHK_CAST_RET.CHK_INVALID_SKILL;
                }
            }

            if (hackSkl || consortiaSkl)
            {
                // do nothing
            }
            else if (skill.InDamageClass())
            {
                // 杀伤类技能不能选自己
                if (skillID <= 0) return CHK_CAST_RET.CHK_NEED_TARGET;
                else if (idTarget == idSelf) return CHK_CAST_RET.CHK_INVALID_TARGET;

                // Judged without hints; this branch shows its own INVALID_TARGET notify instead.
                UEObjectDef.TARGET_JUDGE judgeTar = hostPlayer.AttackableJudgeByID(idTarget, skill.GetSkillType(), false);
                if (judgeTar != UEObjectDef.TARGET_JUDGE.JUDGE_OK)
                {
                    UEGlobal.ShowNotify(UEGlobal.GetString("INVALID_TARGET"), DlgTipMan.MessageType.ERROR, false);
                    return CHK_CAST_RET.CHK_INVALID_TARGET;
                }
            }
            else if (skill.InBlessClass())
            {
                // 辅助类技能可选择自己
                if (idTarget == idSelf) return CHK_CAST_RET.CHK_OK;
                else if (idTarget <= 0) return CHK_CAST_RET.CHK_NEED_TARGET;
                else if (hostPlayer.BlessableJudgeByID(idTarget) != UEObjectDef.TARGET_JUDGE.JUDGE_OK)
                    return CHK_CAST_RET.CHK_INVALID_TARGET;
            }
            else return CHK_CAST_RET.CHK_INVALID_SKILL;

            if (targetObj == null)
            {
                return CHK_CAST_RET.CHK_INVALID_TARGET;
            }
            UENPC npc = targetObj as UENPC;
            UEPlayer player = targetObj as UEPlayer;

            // Range is checked last, so CHK_TARGET_TOOFAR means the target is otherwise valid;
            // that is what lets DoCastSkill fall back to a trace cast.
            if (!CanSkillTouchTarget(skill, targetObj, false))
            {
                return CHK_CAST_RET.CHK_TARGET_TOOFAR;
            }
        }
        else
        {
            return CHK_CAST_RET.CHK_FAILED;
        }

        return CHK_CAST_RET.CHK_OK;
    }

    #region normal_distcheck
    // toughRadius = 触摸半径，max_dist = 服务器验证允许移动的最大距离
    public bool CanSkillTouchTarget(UESkill skill, UEObject targetObj, bool traceTouch = false)
    {
        if (hostPlayer == null || skill == null || targetObj == null) return false;
        float max_dist = !traceTouch ? skill.GetCastMaxDist() : skill.GetCastTraceDist();
        return targetObj.DistToHost <= hostPlayer.TouchRadius + max_dist + targetObj.TouchRadius;
    }
    #endregion /* normal distcheck */

    // UECmd
    private CHK_CAST_RET InnerCastSkill(bool bFromUser, UESkill skill, long idCastTarget, Vector3 pos, bool isIgnoreInnerCnt, int qteLevel)
    {
        if (skill == null) return CHK_CAST_RET.CHK_INVALID_SKILL;
        int skillID = skill.GetSkillID();
        int iSendRet = UEC2SCmd.CmdCaskSkill(bFromUser, skillID, idCastTarget, pos, GetSkillPushDir(), isIgnoreInnerCnt, qteLevel);
        if (iSendRet == 1)
        {
            // Only when no skill is already recorded as casting does the host enter
            // prepare-fighting. In that case a skill with a move type also switches the FSM to the
            // enchant state, unless it is already there.
            if (hostPlayer.FSM.CurCastSkill == 0)
            {
                hostPlayer.EnterPrepareFighting();
                if (UESkill.GetSkillMoveType(skill.GetEssence()) != 0 && hostPlayer.FSM.GetCurStateAs_Enchant() == null)
                    hostPlayer.FSM.ChangeCurState(STATE_ID.STATE_ENCHANT, EVENT_ID.EVENT_UNKNOWN);
            }
            return CHK_CAST_RET.CAST_OK_SENT;
        }
        else if (iSendRet == 2) return CHK_CAST_RET.CAST_WRONG_SKL_STATE;
        else return CHK_CAST_RET.CAST_FAILED;
    }
    #endregion /* cast_skill */

    #region skill_trace_cast
    /// <summary>
    /// The cast instruction must be stored as AfterMoveInstr before EVENT_HP_TRACE fires, so that
    /// the trace move finds it when it finishes. The result is true only when the FSM reports the
    /// event HANDLED.
    /// </summary>
    public bool DoSkillTraceCast(UESkill skill, long idTarget)
    {
        if (hostPlayer == null) return false;
        UEHostInstr instr = new UEHostInstr(UEHostInstr.INSTR_TYPE.INSTR_CASTSKILL, UEHostInstr.WAIT_TYPE.WAIT_TIME, 0);
        instr.SetSkillCastParam(skill, idTarget);
        hostPlayer.FSM.AfterMoveInstr = instr;
        if (hostPlayer.FSM.OnEvent(EVENT_ID.EVENT_HP_TRACE) != EVENT_RET.HANDLED)
            return false;
        return true;
    }
    #endregion

    #region net_cmd_handler
    public void OnCmd_ObjectPerformSkill(UEGSS2CObjPerformSkill cmd)
    {
        if (cmd == null || hostPlayer.IsDead()) return;

        // 列表技能快捷无论释放成功，重置计数
        if (UEShortcutMan.Get() != null)
        {
            UEShortcutSet sc = UEShortcutMan.Get().GetNormalSCSet();
            UEShortcutSkill scSkill = sc == null ? null : sc.GetShortcut(0, false) as UEShortcutSkill;
            UERobot robot = UEGlobal.GetRobot();
            if (robot != null && scSkill != null && robot.IsRunning() && scSkill.GetSkillID() == cmd.skill) 
            {
                robot._skillCnt.Reset(false);
            }
        }

        UESkill skill = null;
        UEHostUser hostUser = UEGlobal.GetHostUser();
        if (hostUser != null) skill = hostUser.UserSkillMan.GetSkill(cmd.skill);
        if (skill == null) return;

        // A stage index with no process ends handling here.
        SkillExpTypes.SKILL_PROCESS process = skill.GetProcessByIndex(cmd.stage);
        if (process == null) return;

        bool startPerform = cmd.stage == 0;
        if (cmd.stage == 0)
        {
            // Stage 0 is the start of the perform. For time_display_type 1 or 2 the progress bar
            // runs for pray_time converted from milliseconds, so 1500 becomes 1.5 seconds.
            if (skill.GetEssence().time_display_type == 2 || skill.GetEssence().time_display_type == 1)
            {
                if (UEGlobal.GetProgerssMan() != null)
                    UEGlobal.GetProgerssMan().Show(UEProgressMan.DlgProgressType.Skill, 0.0f, skill.GetEssence().pray_time / 1000.0f, skill.GetSkillName());
            }

            if (UEShortcutMan.Get().GetServantShortCut() == null || UEShortcutMan.Get().GetServantShortCut().GetSkillID() != cmd.skill)
            {
                UEShortcutSet ss = null;
                if (hostPlayer.IsUsingShapedSkill())
                {
                    // 变身技能无需重置全技能快捷
                    ss = UEShortcutMan.Get().GetChangedSCSet();
                }
                else
                {
                    ss = UEShortcutMan.Get().GetNormalSCSet();
                }
                UEShortcutSkill shortcutSkl = ss.GetShortCutBySkill(cmd.skill) as UEShortcutSkill;
                if (shortcutSkl != null)
                {
                    UEShortcut curSkl = ss.GetShortcut(0);
                    // The sequence dialog appears only when the skill's shortcut is not the
                    // current first cell and has more than one cell. A skill that is the servant
                    // shortcut never shows it.
                    if (curSkl != shortcutSkl && shortcutSkl != null && shortcutSkl.GetShortcutCellDic().Count > 1)
                    {
                        DlgSkillSequence dlgSeq = UEGlobal.GetUIMan().GetDialog<DlgSkillSequence>();
                        if (dlgSeq != null)
                            dlgSeq.ShowSkillSeq(shortcutSkl, cmd.skill);
                    }
                }
            }
        }

        if (startPerform)
        {
            byte wtType = 0;
            // Non-charge skills start the shortcut cooldown at stage 0. Charge skills start it
            // only when charge_time is non-zero, and then return before any state change; a
            // charge_time of 0 continues below.
            if (!skill.IsChargeSkill(ref wtType))
                UEShortcutMan.Get().SetShortcutTime(cmd.skill, true);
            else
            {
                if (cmd.charge_time != 0)
                {
                    UEShortcutMan.Get().SetShortcutTime(cmd.skill, true);
                    return;
                }
            }
        }

        // The recorded cast skill stops InnerCastSkill from re-entering prepare-fighting, and
        // OnCmd_InterruptSkill clears it.
        if (!UESkill.IsInstant(skill.GetEssence()))
            hostPlayer.FSM.CurCastSkill = cmd.skill;

        skill.SetParam(cmd.actParam);
        // Both positions stay INVALID_POS unless the command's matching flag is non-zero.
        Vector3 perfPos = UEGlobal.INVALID_POS;
        if (cmd.has_performpos != 0) perfPos = cmd.perform_pos;
        Vector3 selfPos = UEGlobal.INVALID_POS;
        if (cmd.self_pos_change != 0) selfPos = cmd.self_pos;

        // The perform parameters are copied from the command, and DoPerformStateTrans drives the
        // host FSM with them.
        PERFORM_PARAM perfParam = new PERFORM_PARAM();
        perfParam.skill = skill;
        perfParam.iSklLvl = cmd.level;
        perfParam.nPerform = cmd.stage;
        perfParam.nPerfCycleCount = cmd.cycle_count;
        perfParam.iPerfTime = cmd.perform_time;
        perfParam.wChargeTime = cmd.charge_time;
        perfParam.wChargeMax = cmd.charge_time_max;
        perfParam.target = cmd.target;
        hostPlayer.DoPerformStateTrans(perfParam, perfParam.target, perfPos, selfPos);
    }

    public void OnCmd_InterruptSkill(UEGSS2CInterruptSkill cmd)
    {
        if (hostPlayer == null) return;
        UEShortcutMan.Get().SetShortcutTime(cmd.idSkill, false);

        // While in the enchant state, the host keeps facing its selected target for 3000, a value
        // doubled to 6000 when that target is a boss NPC.
        UEHostStateEnchant sm = hostPlayer.FSM.GetCurStateAs_Enchant();
        if (sm != null)
        {
            uint lastTime = 3000;
            long toVicID = hostPlayer.GetSelTarget();
            if (UENetDef.IsNPCID(toVicID))
            {
                UENPC npc = UEGlobal.GetNPC(toVicID);
                if (npc != null && npc.IsBoss())
                    lastTime *= 2;
            }
            hostPlayer.LockFaceTo(toVicID, lastTime);
        }
        // CurCastSkill is cleared before EVENT_INTERRUPT_SKILL fires, so the FSM handles the
        // interrupt with no cast recorded.
        hostPlayer.FSM.CurCastSkill = 0;
        hostPlayer.FSM.OnEvent(EVENT_ID.EVENT_INTERRUPT_SKILL);

        // If the interrupted skill was the last QTE skill sent and QTE is still active, the QTE
        // prompt is shown again.
        if (hostPlayer.QTEMan.lastSendQTESkillId == cmd.idSkill && hostPlayer.InQTEState)
            hostPlayer.QTEMan.ShowQTE();

        // 释放技能序列处理
        DlgSkillSequence dlg = UEGlobal.GetUIMan().GetDialog<DlgSkillSequence>();
        if (dlg != null && dlg.IsShow())
        {
            dlg.StopSkill(cmd.idSkill);
        }

        UEProgressMan p = UEGlobal.GetProgerssMan();
        p.Hide(UEProgressMan.DlgProgressType.Skill);

    }

    /// <summary>
    /// Only hits the host itself dealt are counted, and the victim is ignored. Example: hits of 120
    /// and 80 during a combo add 200 to the total.
    /// </summary>
    public void OnAttackDamage(long idAttacker, long idVictim, int fAtkDmg)
    {
        long idSelf = hostPlayer.CID;

        if (m_bInComboState || m_iCurHitCount > 0)
        {
            bool bCountAtkDm = false;
            if (idAttacker == idSelf)
            {
                bCountAtkDm = true;
            }

            if (bCountAtkDm)
            {
                m_fTotalComboAtkDmg += fAtkDmg;
            }
        }
    }
    #endregion

    #region game_sys
    // 用于辅助，目标未选择时默认选择
    public long AutoSelectTarget()
    {
        // The NPC search range defaults to 999, or the robot's current fight range when the robot
        // is running with a fixed fight position.
        long selTarget = 0;
        float offist = 999f;
        UERobot robot = UEGlobal.GetRobot();
        if (robot != null && robot.IsRunning())
        {
            UERobot.RobotConfig cfg = robot.GetConfig();
            if (cfg.bFixFightPos)
                offist = robot.GetCurFightRange();
        }
        bool inLeagueWar = hostPlayer.IsInLeagueWarState() && UEPlayerUtil.IsHostInLeagueWarRegion();
        // 寻找决斗目标
        if (hostPlayer.DuelInfo.DuelState == UEPlayer.DUEL_INFO.DUEL_STATE.STATE_IN_DUEL)
        {
            selTarget = hostPlayer.DuelInfo.DuelTarget;
        }
        if (selTarget == 0)
        {
            // PVP处理
            if (UEPlayerUtil.IsHostInPVPInstance() ||
                (UEGlobal.GetHostPlayer() != null && UEGlobal.GetHostPlayer().GetCurPKMask() == UENetDef.PVP_ATTACK_MODEL.PVPMODEL_CONSORTIA) ||
                inLeagueWar)
            {
                float minPlayerDist = 999;
                UEPlayerMan elseMan = UEGlobal.GetPlayerMan();
                Dictionary<long, UEElsePlayer> elsePlayerDict = elseMan.GetPlayerDict();
                if (elseMan == null || elsePlayerDict == null)
                {
                    selTarget = 0;
                }
                else
                {
                    // In league war the tab selection chooses the player. Otherwise the nearest
                    // attackable player below 999 wins, and players outside the view frustum are
                    // skipped unless the robot is running.
                    if (inLeagueWar)
                        selTarget = hostPlayer.GetTabSelLeagueWarPlayer(minPlayerDist);
                    else
                    {
                        List<long> playerIDList = new List<long>(elsePlayerDict.Keys);
                        for (int i = 0; i < playerIDList.Count; i++)
                        {
                            UEElsePlayer _player = elsePlayerDict[playerIDList[i]];
                            long sel = _player.CID;
                            if (UEGlobal.GetHostPlayer().AttackableJudgeByID(sel, GNETSKILL.SKILL_TYPE.TYPE_COUNT) != UEObjectDef.TARGET_JUDGE.JUDGE_OK)
                                continue;
                            float dist = _player.DistToHost;
                            if ((robot == null || !robot.IsRunning()) && !_player.IsInViewFrustum())
                                continue;
                            if (dist < minPlayerDist)
                            {
                                minPlayerDist = dist;
                                selTarget = sel;
                            }
                        }
                    }
                }
            }
        }

        if (selTarget == 0 && !inLeagueWar)      // 联盟战场景有限制            
        {
            selTarget = hostPlayer.GetTabSelNPC(offist, new List<long>());
        }

        if (selTarget == 0)
        {

            // target is None, robot will knock out boss when task ended when target none
            // try to find a new boss here
            if (robot != null && robot.IsRunning() &&  UEPlayerUtil.IsHostInPVEInstance())
            {
                UEHostTask taskMan = UEGlobal.GetHostTaskMan();
                if (taskMan != null)
                {
                    UETaskDef.ActiveTask task = taskMan.GetActiveRegionTask();
                    if (task != null)
                        UETaskUtil.HandleTaskHelpOperation(task.taskTID, false);
                }
            }
        }

        return selTarget;
    }
    #endregion

    #region another calc
    /// <summary>
    /// Supplies the joystick push direction when a push is valid, otherwise the host's facing. Both
    /// joystick positions and the cast command use it.
    /// </summary>
    private Vector3 GetSkillPushDir()
    {
        if (hostPlayer == null) return Vector3.zero;
        // 智能遥感已经特殊处理
        UEHostFSM.MovePushInfo push_info = hostPlayer.FSM.PushInfo;
        return push_info.ValidPush ? push_info.PushDir : hostPlayer.GetDir();
    }
    #endregion
}
