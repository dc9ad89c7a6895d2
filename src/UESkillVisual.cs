/*
 * Plays the client-side presentation of one creature's skill processes: facing, host-player camera
 * changes, action animations on the caster and on a targeted player's servant and following, and a
 * displacement that the server has already decided. ShowSkillVisual ends any running process,
 * fills playInfo and may build a MoveParam that it hands to PlayMoveParam. Tick then advances the
 * process counter, which ends the process through StopSkill when it expires, and advances the
 * move, which has its own counter. The isInitOver/isFinished pair in playInfo gates the queries
 * and StopSkill. lastHeight carries the height of an interrupted move into the next one so the
 * creature blends down instead of snapping.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANRAREL;

public class UESkillVisual
{
    /// <summary>
    /// NONE means no move is active, which TickMove, IsMoving and StopSkillMove all test; SKILL is
    /// set by ShowSkillVisual, while CONTROLLED comes from outside callers of PlayMoveParam and
    /// adds turning at the start and a face lock at the end.
    /// </summary>
    public enum MoveSourceType
    {
        NONE = 0,
        SKILL,
        CONTROLLED
    };

    /// <summary>
    /// Values are cast straight from process.move_style, so their order must match that data; NONE
    /// falls to the default case in TickMove, which waits for the counter to expire and then snaps
    /// to toPos.
    /// </summary>
    public enum MoveType
    {
        LINEAR = 0,
        TELEPORT,
        JUMP,
        NONE
    };

    /// <summary>
    /// Read only for CONTROLLED moves in PlayMoveParam, where backward reverses the turn so the
    /// creature faces away from the destination.
    /// </summary>
    public enum MoveDir
    {
        forward = 0,
        backward
    }

    /// <summary>
    /// One instance lives for the whole life of the owner and is overwritten by each
    /// ShowSkillVisual call, so fields such as the saved camera values survive from an earlier
    /// process when a later one does not write them.
    /// </summary>
    public class CurSkillInfo
    {
        public int idSkill;                              // 当前播放的技能id；
        public bool isLastProcess;                       // 是否是一个技能的最后process
        public bool isCtrlCameraFace;                    // 当前是否对摄像机进行技能控制；
        public SkillCameraFaceAdjustType curSkillCamAdjType; // 当前是什么类型的摄像机控制select,近/远，摇等；
        public float cam_modify_pitch;                   // 摄像机Pitch
        public float cam_modify_yaw;                     // 摄像机Yaw
        public float cam_modify_distance;                // 摄像机距离
        public float cam_modify_pitch_speed;              // 摄像机俯仰方向变化速率
        public float cam_modify_yaw_speed;                // 摄像机水平方向变化速率
        public float cam_modify_distance_speed;           // 摄像机距离变化速率

	    /// <summary>
	    /// Destination camera values captured when a process with a non-NONE adjust type starts;
	    /// StopSkill writes them back for FAR, NEAR and RESERVED types.
	    /// </summary>
	    public float saved_cam_dis;
	    public float saved_cam_yaw;
	    public float saved_cam_pitch;

	    public bool isInitOver = false;           // 当前是否初始化完毕；
	    public bool isFinished = false;           // 当前是否播放结束；

	    /// <summary>
	    /// Its period is the process duration in milliseconds; TickProcessTime advances it.
	    /// </summary>
	    public UECounter _processCounter = new UECounter();		// 当前已经播放的时间; 
	};

    public UESkillVisual(UEObject creature)
    {
        this.creature = creature;
        playInfo = new CurSkillInfo();
        moveInfo = new MoveParam();
        // -1 marks that no height is carried over from an interrupted move.
        lastHeight = -1;
    }

    /// <summary>
    /// True only after ShowSkillVisual has run to its end and before StopSkill; if ShowSkillVisual
    /// returns early on a missing essence or process, isInitOver stays false and the skill stays
    /// invalid.
    /// </summary>
    public bool IsCurSkillValid()
    {
        if (playInfo.isInitOver && !playInfo.isFinished)
            return true;

        return false;
    }

    // 是否播放当前的摄像机控制；
    public bool IsControlCamFace()
    {
        if (!IsCurSkillValid())
            return false;

        return playInfo.isCtrlCameraFace;
    }

    public void ShowSkillVisual(EventParamPerform param)
    {
        if (param == null)
        {
            return;
        }

        // A non-forced stop restores the saved camera, but it stops the skill-layer action and the
        // camera animation only when the previous process was its skill's last one, so chained
        // processes flow into each other.
        StopSkill(false);

        playInfo.isFinished = false;
        SkillExpTypes.SKILL_ESSENCE skillEssence = param.skill.GetEssence();
        SkillExpTypes.SKILL_PROCESS process = param.skill.GetProcessByIndex(param.nPerform);
        if (skillEssence == null || process == null)
        {
            return;
        }

        playInfo.idSkill = param.skill.GetSkillID();
        // With three entries in process_id, nPerform 2 marks the last process and nPerform 0 or 1
        // does not.
        playInfo.isLastProcess = param.nPerform == skillEssence.process_id.Length - 1;

        // Adjusting processes release any face lock and turn toward the move destination or, for a
        // target-begin skill's first process, toward the selected target; players pass 0 and other
        // creatures pass 100 as the second SetDestDir argument.
        if (process.player_dir_adjust == 1)
        {
            creature.LockFaceTo(0, 0);
            // 在移动技能的开始process前设置一下朝向
            if (param.movePos != UEGlobal.INVALID_POS)
            {
                Vector3 dir = param.movePos - creature.GetPos();
                dir.y = 0;
                // Skips turning when the destination is within 0.01 horizontally, where the
                // direction vector would be nearly zero.
                if (dir.magnitude > 0.01f)
                {
                    if (creature.IsPlayer())
                        creature.SetDestDir(dir, 0);
                    else
                        creature.SetDestDir(dir, 100);
                }
            }
            else if (param.skill.GetSelectType() == GNETSKILL.SKILL_SELECT_TYPE.SELECT_TARGET_BEGIN && param.nPerform == 0)
            {
                Vector3 dir = creature.GetDir();
                creature.GetHDirToSelTarget(ref dir);
                if (creature.IsPlayer())
                    creature.SetDestDir(dir, 0);
                else
                    creature.SetDestDir(dir, 100);
            }
        }
        else if (param.nPerform == 0 && param.skill.GetSelectType() == GNETSKILL.SKILL_SELECT_TYPE.SELECT_TARGET_BEGIN)
        {
            // not modify but need to lock
            uint lock_time = 10000;
            // Non-adjusting first processes of target-begin skills keep facing locked on the
            // target for lock_time; only players also turn at once.
            creature.LockFaceTo(param.idTarget, lock_time);

            if (creature.IsPlayer())
            {
                // 立即转一次方向到选取目标
                Vector3 dir = creature.GetDir();
                creature.GetHDirToSelTarget(ref dir);
                creature.SetDestDir(dir, 0);
            }
        }

        // 技能摄像机特殊控制管理  
        if (creature.IsHostPlayer())
        {
            if (UEGlobal.GetConfig().GameSet.modifyCamWhenCastSkill)
            {
                playInfo.curSkillCamAdjType = (SkillCameraFaceAdjustType)process.camera_adjust;
                // Camera values are saved when a new control or a RESERVED process begins; with
                // modifyCamWhenCastSkill off, the previous adjust type is kept.
                if (playInfo.curSkillCamAdjType != SkillCameraFaceAdjustType.NONE
                    && playInfo.curSkillCamAdjType != SkillCameraFaceAdjustType.RESERVED)
                {
                    // This flag enables the distance override in IsCtrlCamDist and SetCamDist
                    // until the process ends.
                    playInfo.isCtrlCameraFace = true;
                    UEGameCamCtrl pGameCam = UEGlobal.GetCamCtrlMan().GetGameCamCtrl();
                    if (pGameCam != null)
                    {
                        playInfo.saved_cam_dis = pGameCam.GetDestDistance();
                        playInfo.saved_cam_pitch = pGameCam.GetDestPitch();
                        playInfo.saved_cam_yaw = pGameCam.GetDestYaw();
                    }
                }
                else
                {
                    // RESERVED does not control the camera, but it still saves the camera so that
                    // StopSkill can restore it afterwards.
                    playInfo.isCtrlCameraFace = false;
                    if (playInfo.curSkillCamAdjType == SkillCameraFaceAdjustType.RESERVED)
                    {
                        UEGameCamCtrl pGameCam = UEGlobal.GetCamCtrlMan().GetGameCamCtrl();
                        if (pGameCam != null)
                        {
                            playInfo.saved_cam_dis = pGameCam.GetDestDistance();
                            playInfo.saved_cam_pitch = pGameCam.GetDestPitch();
                            playInfo.saved_cam_yaw = pGameCam.GetDestYaw();
                        }
                    }
                }
            }

            // CAM_ANIMATION plays the camera animation named by process.GetName() on the host
            // player; it is stopped in StopSkill only on the last process or a forced stop.
            switch (playInfo.curSkillCamAdjType)
            {
                case SkillCameraFaceAdjustType.CAM_ANIMATION:
                    string cameraName = process.GetName();
                    if (!String.IsNullOrEmpty(cameraName))
                    {
                        UEGlobal.GetGameRun().CamCtrlMan.PlayCamAnimation(new List<string> {cameraName},
                            UEGlobal.GetHostPlayer(), true, false);
                    }
                    break;
            }
        }

        // 设置独立控制的时间状态；
        playInfo._processCounter.Reset(false);
        // Reset before the period is set, so the new process runs its full dwDuration from zero.
        playInfo._processCounter.period = param.dwDuration;

        // 设置播放当前的动作动画部分；
        string szAct = param.skill.GetActName(param.nPerform);
        if (!String.IsNullOrEmpty(szAct))
        {
            BelraVex.UEEntity exEntity = null;
            UEPlayer target_player = null;
            // The target ID is matched as an NPC or a player ID to find an entity, which is passed
            // along to the action; zero or unmatched IDs leave exEntity null.
            if (param.idTarget > 0)
            {
                if (UENetDef.IsNPCID(param.idTarget))
                {
                    UENPC target_npc = UEGlobal.GetNPC(param.idTarget, 0, false);
                    if (target_npc != null)
                        exEntity = target_npc.GetActiveEntity();
                }
                else if (UENetDef.IsPlayerID(param.idTarget))
                {
                    target_player = UEGlobal.GetPlayer(param.idTarget, 0, false);
                    if (target_player != null)
                        exEntity = target_player.PlayerEntity;
                }
            }

            SkillATTParam skillParam = new SkillATTParam(exEntity, param.castPos);
            creature.PlaySkillAction(szAct, true, param.skill.GetActTime(param.nPerform), skillParam);

            // When the target is a player, that player's servant and following also play the
            // skill's actions for this perform.
            if (target_player != null)
            {
                SkillATTParam t_msgPlayer = new SkillATTParam(exEntity, param.castPos);
                if (target_player.Servant != null)
                {
                    target_player.Servant.PlaySkillAction(param.skill.GetServantActName(param.nPerform), true, param.skill.GetServantActTime(-1), t_msgPlayer);
                }

                SkillATTParam t_msgFollowing = new SkillATTParam(exEntity, param.castPos);
                if (target_player.Following != null)
                {
                    target_player.Following.PlaySkillAction(param.skill.GetFollowingActName(param.nPerform), true, param.skill.GetFollowingActTime(-1), t_msgFollowing);
                }
            }
        }

        // 设置播放Skill的移动部分；
        //  Skill的移动部分由服务器控制，逻辑点在服务器处就已经有一个瞬间从AA  --> BB 的过程；显示层把这个过程显示出来即可
        //  ProcessSkill 中从 perform 里面获得相应的目标位置信息；
        if (process.move_type != 0 && param.movePos != UEGlobal.INVALID_POS)
        {
            // The server has already moved the creature logically; this move only shows it over
            // dwDuration. For a 1000 ms JUMP with move_param 2: up 0.7 s, gravityUp about 8.16,
            // start speed about 5.71, peak 2 at 0.7 s, hold until 0.85 s, then gravityDown about
            // 177.8 brings height to 0 at 1.0 s.
            MoveParam moveParam = new MoveParam();
            moveParam.moveSrcType = MoveSourceType.SKILL;
            moveParam.moveType = (MoveType)process.move_style;
            moveParam.moveCnt.period = param.dwDuration;
            float fTime = (float)param.dwDuration * 0.001f;
            moveParam.fromPos = creature.GetPos();
            moveParam.toPos = param.movePos;
            moveParam.lastRealPos = moveParam.fromPos;
            moveParam.moveDirH = moveParam.toPos - moveParam.fromPos;
            moveParam.moveDirH.y = 0;
            // Horizontal speed in units per second; 5 units over 1000 ms gives 5.
            moveParam.speedH = moveParam.moveDirH.magnitude / fTime;
            moveParam.moveDirH.Normalize();
            if (moveParam.moveType == MoveType.JUMP)
            {
                moveParam.upTime = fTime * 0.7f;
                float fDownTime = fTime * 0.15f;
                moveParam.maxHeight = process.move_param;
                moveParam.gravityUp = (moveParam.maxHeight * 2.0f) / (moveParam.upTime * moveParam.upTime);
                moveParam.speedVStart = moveParam.gravityUp * moveParam.upTime;
                moveParam.gravityDown = (moveParam.maxHeight * 2.0f) / (fDownTime * fDownTime);
                moveParam.floatTime = fTime - fDownTime;
                moveParam.downTime = fTime;
            }
            PlayMoveParam(moveParam);
        }
        playInfo.isInitOver = true;
    }

    /// <summary>
    /// Sets the server position to the destination at once, so logic sees the final position while
    /// the visual catches up in TickMove.
    /// </summary>
    public void PlayMoveParam(MoveParam moveParam)
    {
        if (moveParam == null)
            return;

        creature.SetServerPos(moveParam.toPos);

        // An active move's current height becomes lastHeight so that the new move starts from it;
        // with no active move, nothing is carried over.
        if (moveInfo.moveSrcType != MoveSourceType.NONE)
            lastHeight = moveInfo.curHeight;
        else
            lastHeight = -1;

        if (moveParam.moveSrcType == MoveSourceType.CONTROLLED)
        {
            Vector3 dir = moveParam.toPos - moveParam.fromPos;
            dir.y = 0;
            if (dir.magnitude >= 0.01f)
            {
                if (moveParam.moveDir == MoveDir.backward)
                    dir *= -1.0f;
                creature.LockFaceTo(0, 0);
                creature.SetDestDir(dir, 0);
            }
        }
        // The previous move is replaced without snapping to its toPos.
        this.moveInfo = moveParam;
    }

    // 是否播放当前的摄像机控制；
    public bool IsCtrlCamDist()
    {
		if (!IsCurSkillValid() || !playInfo.isCtrlCameraFace)
			return false;

		if (playInfo.curSkillCamAdjType == SkillCameraFaceAdjustType.FAR_CAM_DISTANCE
			|| playInfo.curSkillCamAdjType == SkillCameraFaceAdjustType.NEAR_CAM_DISTANCE)
            return true;

        return false;
    }

    /// <summary>
    /// Returns the far or near distance while a distance-type control is active, else the caller's
    /// current distance unchanged.
    /// </summary>
    public float SetCamDist(float curDist, float farDist, float nearDist)
    {
        if (!IsCurSkillValid() || !playInfo.isCtrlCameraFace)
            return curDist;

        if (playInfo.curSkillCamAdjType == SkillCameraFaceAdjustType.FAR_CAM_DISTANCE)
            return farDist;
        if (playInfo.curSkillCamAdjType == SkillCameraFaceAdjustType.NEAR_CAM_DISTANCE)
            return nearDist;

        return curDist;
    }

    public void Tick(uint delTime)
    {
		// The process counter and the move counter are separate, so a move can outlive the process
		// that started it.
		TickProcessTime(delTime);
        TickMove(delTime);
    }

    void TickMove(uint delTime)
    {
        if (moveInfo.moveSrcType == MoveSourceType.NONE)
            return;

        // While IncCounter returns false the move is in progress; once it returns true the code
        // below snaps the creature to toPos and clears the move.
        if (!moveInfo.moveCnt.IncCounter(delTime))
        {
            switch (moveInfo.moveType)
            {
                case MoveType.LINEAR:
                case MoveType.JUMP:
                    {
                        float t = (float)moveInfo.moveCnt.counter * 0.001f;
                        float curHeight = 0;
                        Vector3 realPos = creature.GetPos();
                        if (moveInfo.moveType == MoveType.JUMP)
                        {
                            // t is elapsed seconds. During the rise, a carried lastHeight is
                            // blended linearly into the parabola, from lastHeight at t near 0 to
                            // the parabola value at upTime.
                            if (t <= moveInfo.upTime && t > 0.0f)
                            {
                                curHeight = moveInfo.speedVStart * t - 0.5f * moveInfo.gravityUp * t * t;
                                if (lastHeight > 0)
                                    curHeight = lastHeight + (curHeight - lastHeight) * t / moveInfo.upTime;
                            }
                            else if (t <= moveInfo.floatTime)
                            {
                                lastHeight = -1;
                                curHeight = moveInfo.maxHeight;
                            }
                            else if (t > moveInfo.floatTime && t <= moveInfo.downTime)
                            {
                                float downTime = t - moveInfo.floatTime;
                                lastHeight = -1;
                                // The lie-to-stand action is played once, in the last 0.3 s of the
                                // fall; isPlayedOnGround starts false on each new MoveParam.
                                if (moveInfo.isPlayedOnGround == false && moveInfo.downTime - t <= 0.3f)
                                {
                                    if (creature.IsPlayer())
                                    {
                                        UEPlayer pPlayer = creature as UEPlayer;
                                        if (pPlayer != null)
                                        {
                                            pPlayer.PlayAction(UEPlayerDef.PLAYER_ACTION.ACT_LIE_TO_STAND);
                                        }
                                    }
                                    else if (creature.IsNPC())
                                    {
                                        UENPC pNpc = creature as UENPC;
                                        if (pNpc != null)
                                        {
                                            pNpc.PlayAction(UENPCDef.NPC_ACTION.ACT_LIE_TO_STAND);
                                        }
                                    }
                                    moveInfo.isPlayedOnGround = true;
                                }
                                curHeight = moveInfo.maxHeight - 0.5f * moveInfo.gravityDown * downTime * downTime;
                            }
                            moveInfo.curHeight = curHeight;
                        }
                        else if (lastHeight > 0)
                        {
                            // A carried height fades linearly to zero by half the period: period
                            // 1000, counter 250 gives half of lastHeight; past that, lastHeight is
                            // cleared.
                            curHeight = lastHeight * (1.0f - (float)moveInfo.moveCnt.counter / ((float)moveInfo.moveCnt.period * 0.5f));
                            if (curHeight <= 0)
                                lastHeight = -1;
                            else
                                moveInfo.curHeight = curHeight;
                        }

                        // Ground movement starts from lastRealPos, not the displayed position, so
                        // the added height never feeds into the ground trace.
                        ObjectMoveCD mvCD = new ObjectMoveCD();
                        mvCD.Pos = moveInfo.lastRealPos;
                        mvCD.Dir = moveInfo.moveDirH;
                        mvCD.Velocity = moveInfo.speedH;
                        mvCD.TimeSec = (float)delTime * 0.001f;
                        mvCD.TraceGnd = true;

                        UECollision.ObjectGroundMove(mvCD);
                        realPos = mvCD.Pos;
                        moveInfo.lastRealPos = realPos;

                        // Height is added after the ground trace, on top of the ground-traced
                        // position.
                        if (moveInfo.moveType == MoveType.JUMP || lastHeight > 0)
                            realPos.y = realPos.y + curHeight;

                        creature.SetPos(realPos);
                    }
                    break;
                case MoveType.TELEPORT:
                    {
                        // Teleport completes on its first tick: it jumps to toPos and ends the
                        // move.
                        creature.SetPos(moveInfo.toPos);
                        moveInfo.moveSrcType = MoveSourceType.NONE;
                        lastHeight = -1;
                    }
                    break;
                default:
                    break;
            }
            return;
        }

        // On expiry the creature lands exactly on toPos, and CONTROLLED moves lock facing on the
        // selected target for 400.
        creature.SetPos(moveInfo.toPos);
        // controlled only
        if (moveInfo.moveSrcType == MoveSourceType.CONTROLLED)
            creature.LockFaceTo(creature.GetSelTarget(), 400);
        moveInfo.moveSrcType = MoveSourceType.NONE;
        lastHeight = -1;
    }

    public void StopSkillMove()
    {
        // Ends an active move at once at its destination and drops any carried height.
        if (moveInfo.moveSrcType != MoveSourceType.NONE)
        {
            creature.SetPos(moveInfo.toPos);
            lastHeight = -1;
            moveInfo.moveSrcType = MoveSourceType.NONE;
        }
    }

	void TickProcessTime(uint delTime)
	{
		// Once the process counter expires, camera control ends and the process stops without
		// forcing.
		if (!IsCurSkillValid())
			return;

		if (playInfo._processCounter.IncCounter(delTime))
		{
            playInfo.isCtrlCameraFace = false;
			StopSkill(false);
		}
	}

    public bool IsMoving()
    {
        return (moveInfo.moveSrcType != MoveSourceType.NONE);
    }

	// 停止技能，可能是时间到了，也可能是强制结束；
	public void StopSkill(bool forceStop = false)
	{
		// Returns when no process is active, so a second call does nothing.
		if (!IsCurSkillValid())
            return;

        // Camera restore happens on every stop for these types, using the values saved when the
        // process started.
        if (creature.IsHostPlayer())
        {
            if (playInfo.curSkillCamAdjType == SkillCameraFaceAdjustType.FAR_CAM_DISTANCE
			    || playInfo.curSkillCamAdjType == SkillCameraFaceAdjustType.NEAR_CAM_DISTANCE
			    || playInfo.curSkillCamAdjType == SkillCameraFaceAdjustType.RESERVED)
            {
                UEGameCamCtrl pGameCam = UEGlobal.GetCamCtrlMan().GetGameCamCtrl();
                if (pGameCam != null)
                {
                    pGameCam.SetGameCamParam(playInfo.saved_cam_dis, playInfo.saved_cam_yaw, playInfo.saved_cam_pitch);
                }
            }

            //ternimate camera animation
            if (playInfo.isLastProcess || forceStop)
            {
                if (playInfo.curSkillCamAdjType == SkillCameraFaceAdjustType.CAM_ANIMATION)
                {
                    UEGlobal.GetGameRun().CamCtrlMan.StopCamAnimation();
                }
            }
        }

		// Intermediate processes keep the skill-layer action, so the next process's action can
		// take over without a stop.
		if (playInfo.isLastProcess || forceStop)
		{
			creature.StopLayerAction(BelraVex.UEACTIONLAYER.SKILL_LAYER);		// 动作停止；
		}

		playInfo.isInitOver = false;
		playInfo.isFinished = true;
	}

	public void StopSkillVisualForDead()
	{
        // Stops only the skill-layer action; the flags, camera and move stay as they are, and the
        // process counter still ends the process later.
        if (!playInfo.isInitOver || playInfo.isFinished)
            return;
		creature.StopLayerAction(BelraVex.UEACTIONLAYER.SKILL_LAYER);		// 动作停止；
	}

    /// <summary>
    /// Built fresh for each move; times are in seconds from the move start, heights are added above
    /// the ground, and moveCnt counts milliseconds.
    /// </summary>
    public class MoveParam
    {
        public MoveSourceType moveSrcType;
        public MoveDir moveDir;
        public bool isPlayedOnGround;
        public MoveType moveType;
        public Vector3 fromPos;
        public Vector3 toPos;
        public Vector3 moveDirH;
        public Vector3 lastRealPos;
        public float speedH;
        public float speedVStart;
        public float upTime;
        public float floatTime;
        public float downTime;
        public float gravityUp;
        public float gravityDown;
        public float maxHeight;
        public float curHeight;
        public UECounter moveCnt = new UECounter();
    };

	CurSkillInfo playInfo;
    MoveParam moveInfo;

	UEObject creature;
    /// <summary>
    /// Height to blend from when a move interrupts another; -1 when none.
    /// </summary>
    float lastHeight;
};
