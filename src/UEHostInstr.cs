/*
 * Represents one pending action for the host player, such as looting, mining, talking, casting a
 * skill, following a task, changing line or walking to home furniture, together with a countdown
 * that decides when it may run. A caller builds the instruction with its type and wait, fills the
 * matching parameters through the Set methods or properties, ticks it until IsReady, asks
 * CanTouchTarget whether the host is close enough, and then calls Excute. Task instructions search
 * the active task's sub-targets for the nearest NPC, monster or mine and hand a new talk,
 * kill-monster or mine instruction to the host FSM together with a trace event, so one instruction
 * can create the next.
 */
using System.Collections.Generic;

public class UEHostInstr
{
	/// <summary>
	/// Horizontal distance within which the unknown, change-line and home-trace types count as
	/// having reached targetPos.
	/// </summary>
	public const float END_NAV_RADIUS = 0.2f;

	/// <summary>
	/// The type decides which fields the other methods read: idTarget for object targets,
	/// skillToCast for casts, taskTID for task work, lineID for line changes and targetPos for
	/// plain movement.
	/// </summary>
	public enum INSTR_TYPE
	{
		INSTR_UNKNOWN,
		INSTR_LOOT,
		INSTR_PICK,
		INSTR_MINE,
		INSTR_TALK,
		INSTR_CASTSKILL,
		INSTR_TASK,
		INSTR_CHANGE_LINE,
		INSTR_HOME_TRACE,
		INSTR_TASK_KILL_MONSTER
	}

	public enum WAIT_TYPE
	{
		WAIT_TIME,		// wait a fixed time
		WAIT_TICK		// will be expired by tick
	};
	
	public INSTR_TYPE instrType
	{
		get;
		set;
	}
	
	public WAIT_TYPE waitType
	{
		get;
		set;
	}
	
	/// <summary>
	/// Remaining wait, counted in deltime units for WAIT_TIME and in ticks for WAIT_TICK; the
	/// instruction is ready once this reaches zero or goes below it.
	/// </summary>
	public int waitCnt
	{
		get;
		set;
	}
	
	/// <summary>
	/// Object ID for loot, pick, mine, talk and skill targets; the home-trace case in Excute casts
	/// it to int and uses it as a furniture ID.
	/// </summary>
	public long idTarget
	{
		get;
		set;
	}
	
	public uint tidTarget
	{
		get;
		set;
	}
	
	public int destInstanceID
	{
		get;
		set;
	}
	
	public UESkill skillToCast
	{
		get;
		set;
	}
	
	/// <summary>
	/// Destination used only by the position-based arrival check in CanTouchTarget; it stays at the
	/// zero vector unless it is assigned.
	/// </summary>
	public UnityEngine.Vector3 targetPos
	{
		get;
		set;
	}
	
	public uint taskTID
	{
		get;
		set;
	}
	
	public int lineID
	{
		get;
		set;
	}
	
	public bool isClickMap
	{
		get;
		set;
	}
		
	/// <summary>
	/// With the default count of 0 the instruction is ready at once, before any Tick.
	/// </summary>
	public UEHostInstr(INSTR_TYPE type, WAIT_TYPE wait = WAIT_TYPE.WAIT_TIME, int cnt = 0)
	{
		instrType = type;
		waitType = wait;
		waitCnt = cnt;
	}
	
	/// <summary>
	/// For WAIT_TIME with waitCnt 500, ticks of 16 leave 484, then 468, and so on; for WAIT_TICK
	/// with waitCnt 3, the third tick brings it to 0 whatever deltime is.
	/// </summary>
	public void Tick(uint deltime)
	{
		if (waitType == WAIT_TYPE.WAIT_TIME)
			waitCnt -= (int)deltime;
		else
			waitCnt -= 1;
	}
	
	public bool IsReady()
	{
		return waitCnt <= 0;
	}

	/// <summary>
	/// The loot, pick, mine and talk setters all write the same idTarget, so whichever is called
	/// last decides the target.
	/// </summary>
	public void SetLootParam(long mid)
	{
	    idTarget = mid;
	}

	public void SetPickParam(long mid)
	{
	    idTarget = mid;
	}

	public void SetMineParam(long mid)
	{
	    idTarget = mid;
	}

	public void SetTalkParam(long nid)
	{
	    idTarget = nid;
	}

	public void SetTaskParam(uint taskTID)
	{
	    this.taskTID = taskTID;
	}

	/// <summary>
	/// Stores both the skill and the ID of the object it should reach; CanTouchTarget and Excute
	/// read both.
	/// </summary>
	public void SetSkillCastParam(UESkill skill, long target)
	{
	    skillToCast = skill;
	    idTarget = target;
	}
	
	public void SetLineParam(int line)
	{
	    lineID = line;
	}

	/// <summary>
	/// Decides whether the host is close enough to act. It returns false when the host player, the
	/// target object or the task data cannot be found; tracing is passed on only to the skill range
	/// check.
	/// </summary>
	public bool CanTouchTarget(bool tracing = false)
	{
		UEHostPlayer hp = UEGlobal.GetHostPlayer();
        if (hp == null)
        {
            return false;
        }

		bool isTouch = false;

        switch (instrType)
        {
            case INSTR_TYPE.INSTR_LOOT:
            case INSTR_TYPE.INSTR_PICK:
            case INSTR_TYPE.INSTR_MINE:
            case INSTR_TYPE.INSTR_TALK:
            case INSTR_TYPE.INSTR_CASTSKILL:
            case INSTR_TYPE.INSTR_TASK_KILL_MONSTER:
                {
                // Looks the target up again on every call, so a target that has left the world
                // makes the check fail.
                UEObject obj = UEGlobal.GetObject(idTarget);
		        if (obj == null)
                {
                    return false;
                }

                if (instrType == INSTR_TYPE.INSTR_CASTSKILL || instrType == INSTR_TYPE.INSTR_TASK_KILL_MONSTER)
                {
                    // Skill-based types leave the range decision to the skill handler, which gets
                    // the chosen skill.
                    isTouch = hp.skillHandeler.CanSkillTouchTarget(skillToCast, obj, tracing);
                }
                else if (instrType == INSTR_TYPE.INSTR_MINE)
                {
                    UEMatterMine mineObj = obj as UEMatterMine;
                    // A mine needs its config before CanTouch is asked; when CanTouch is false,
                    // isTouch stays false and the method falls through.
                    if (mineObj == null || mineObj.MineConf == null)
                    {
                        return false;
                    }

                    if (mineObj.CanTouch())
                    {
                        // Restarts the host's gather start counter before reporting that the mine
                        // is in reach.
                        hp.GatherParam.cntStart.Reset(true);
                        return true;
                    }
                }
                else
                {
                    // Uses full 3D distance to the object's server position; with host radius 0.5
                    // and object radius 1.0, a gap of 1.4 counts as touching and 1.6 does not.
                    float dist = BelraVex.UEMathUtil.Magnitude(hp.GetPos() - obj.GetServerPos());
                    isTouch = dist <= hp.TouchRadius + obj.TouchRadius;
                }
                }
                break;
		    case INSTR_TYPE.INSTR_TASK:
                {
                // A task counts as reached when the host stands within the task's nav radius of a
                // destination on the current map.
                UEHostTask hostTask = UEGlobal.GetHostTaskMan();
	            UETaskMan taskMan = UEGlobal.GetTaskMan();
	            if (hostTask != null && taskMan != null)
                {
                    UETaskDef.ActiveTask task = hostTask.GetActiveTaskByID(taskTID);
                    UEWorld world = UEGlobal.GetCurWorld();
                    if (task == null || task.taskTemp == null || world == null)
                    {
                        return false;
                    }

                    // get destination
                    int mapID = -1;
                    UnityEngine.Vector3 pos = UEGlobal.INVALID_POS;
                    float toleration = 0;

                    // Skip-path-find uses the current map and the host's own position, so the
                    // distance comes out as zero and the check passes whenever navRadius is not
                    // negative.
                    if (task.taskTemp.navParam.isSkipPathFind)
                    {
                        mapID = UEGlobal.GetCurWorld().InstanceID;
                        pos = UEGlobal.GetHostPlayer().GetPos();
                        toleration = task.taskTemp.navRadius;
                    }
                    else if (task.taskTemp.navParam.isValidMap)
                    {
		                mapID = task.taskTemp.navParam.mapID;
		                pos = task.taskTemp.navParam.pos.pos;
		                toleration = task.taskTemp.navRadius;
                    }
                    else
                    {
                        // Only the first sub-target is considered; with none, the break leaves the
                        // switch with isTouch false.
                        if (task.subTargetIDList.Count <= 0)
                        {
                            isTouch = false;
                            break;
                        }

                        uint subTargetID = task.subTargetIDList[0];
                        // When the sub-target template is missing or has neither flag set, mapID
                        // stays at -1 and pos stays invalid for the check below.
                        UETaskDef.UETask.TaskTarget tt = taskMan.GetTaskTargetTemp(taskTID, (int)subTargetID);
                        if (tt != null && tt.navPos.isSkipPathFind)
                        {
                            mapID = UEGlobal.GetCurWorld().InstanceID;
                            pos = UEGlobal.GetHostPlayer().GetPos();
                            toleration = tt.navRadius;
                        }
		                else if (tt != null && tt.navPos.isValidMap)
		                {
			                mapID = tt.navPos.mapID;
			                pos = tt.navPos.pos.pos;
			                toleration = tt.navRadius;
		                }
                    }

                    // check
		            if (mapID == world.InstanceID)
		            {
			            // Horizontal distance only, so a height difference does not stop arrival.
			            float dist = BelraVex.UEMathUtil.MagnitudeH(hp.GetPos() - pos);
			            isTouch = dist <= toleration;
		            }
		            else
		            {
			            isTouch = false;
		            }
                }
                }
                break;
		    case INSTR_TYPE.INSTR_UNKNOWN:
		    case INSTR_TYPE.INSTR_CHANGE_LINE:
		    case INSTR_TYPE.INSTR_HOME_TRACE:
                {
                if (hp != null)
                {
                    // The host counts as arrived within 0.2 horizontally of targetPos, e.g. 0.15
                    // away passes and 0.25 does not.
                    float dist = BelraVex.UEMathUtil.MagnitudeH(hp.GetPos() - targetPos);
                    isTouch = dist <= END_NAV_RADIUS;
                }
                }
			    break;
		}
		
		return isTouch;
	}
	
	/// <summary>
	/// Performs the action for the instruction type. The result is true only when the task branch
	/// runs ExecuteTask and that returns true; every other branch returns false.
	/// </summary>
	public bool Excute()
	{
	    bool isRobotActive = false;
	    UEHostPlayer hp = UEGlobal.GetHostPlayer();
	    if (hp == null)
	    {
	        return false;
	    }

		switch (instrType)
		{
    		case INSTR_TYPE.INSTR_PICK:
    			break;
    		case INSTR_TYPE.INSTR_MINE:
    			break;
    		case INSTR_TYPE.INSTR_TALK:
    			break;
		    case INSTR_TYPE.INSTR_CASTSKILL:
                // A mounted host cannot cast straight away: a dismount is requested with
                // RequestMount(0, mountID) and the skill ID is left on the host player instead of
                // being cast here.
                if (hp.MountID > 0)
                {
                    UEHostUser user = UEGlobal.GetHostUser();
                    if (user != null)
                    {
                        user.HostMount.RequestMount(0, (int)hp.MountID);
                        hp.skillToCast = skillToCast.GetSkillID();
                        BelraVex.UELogMan.LogError("Mount Off-------Cast Skill");
                    }
                    else
                    {
                        // Without a host user no dismount can be requested, so the skill is cast
                        // while the host is still mounted.
                        hp.skillHandeler.CastSkill(skillToCast.GetSkillID());
                    }
                }
                else
                {
                    hp.skillHandeler.CastSkill(skillToCast.GetSkillID());
                }

			    break;
		    case INSTR_TYPE.INSTR_TASK:
                {
                // A running robot is told to run for the task source; only when no robot exists or
                // it is idle does this instruction search for targets itself.
                UERobot robot = UEGlobal.GetRobot();
                if (robot == null || robot.IsRunning() == false)
                {
                    isRobotActive = ExecuteTask();
                }
                else
                {
                    robot.SetRun(true, UERobot.RobotSourceType.SOURCE_TASK);
                }
                }

			    break;
		    case INSTR_TYPE.INSTR_CHANGE_LINE:
                if (UEGlobal.GetHostPlayer() != null)
                {
                    UEGlobal.GetHostPlayer().ChangeLine(lineID);
                }

			    break;
		    case INSTR_TYPE.INSTR_HOME_TRACE:
                {
			         // idTarget holds the furniture ID here; the request is made only when the
			         // furniture's interact operation is of the action-operate type.
			         UEHomeFurnitureObjBase microObj = UEGlobal.GetFurnitureMan().GetFurnitureObj((int)idTarget);
			         if (microObj != null)
			         {
                         UEInteractFurnitureActionOperate mco = microObj.InteractOperate as UEInteractFurnitureActionOperate;
                         if (mco != null)
                         {
				             mco.RequestInteration();
				         }
			         }
			    }

			    break;
		    case INSTR_TYPE.INSTR_TASK_KILL_MONSTER:
                {
                // Kill-monster work goes to the robot when CanOpenRobot(false) allows it, and the
                // robot starts only if it is not already running; otherwise the same
                // dismount-then-cast logic as a plain skill cast applies.
                UERobot robot = UEGlobal.GetRobot();
                if (robot != null && robot.CanOpenRobot(false))
                {
                    if (robot.IsRunning() == false)
                    {
                        robot.RunForTask(taskTID, true, UERobot.RobotSourceType.SOURCE_TASK);
                    }
                }
                else if (hp.MountID > 0)
                {
			        UEHostUser user = UEGlobal.GetHostUser();
			        if (user != null)
			        {
				        user.HostMount.RequestMount(0, (int)hp.MountID);
				        hp.skillToCast = skillToCast.GetSkillID();
				        BelraVex.UELogMan.LogError("Mount Off-------Cast Skill");
			        }
                    else
                    {
                        hp.skillHandeler.CastSkill(skillToCast.GetSkillID());
                    }
                }
                else
                {
		            hp.skillHandeler.CastSkill(skillToCast.GetSkillID());
                }
                }

		        break;
		}

		return isRobotActive;
	}
		
	/// <summary>
	/// Searches every sub-target of the active task for the nearest matching NPC, monster or mine,
	/// then queues the follow-up instruction for that one. It returns true whenever the host player
	/// and task manager exist, whether or not a target was chosen.
	/// </summary>
	bool ExecuteTask()
	{
	    UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
	    if (hostPlayer == null)
	    {
	        return false;
	    }

	    UETaskMan taskMan = UEGlobal.GetTaskMan();
	    if (taskMan == null)
	    {
	        return false;    
	    }

	    // find the nearest target, and trace it
	    UEHostTask hostTask = UEGlobal.GetHostTaskMan();
	    if (hostTask != null)
	    {
            UETaskDef.ActiveTask task = hostTask.GetActiveTaskByID(taskTID);
            if (task != null)
            {
                // listIndex and targetObj track the best candidate so far; shortestDist starts at
                // float.MaxValue so the first candidate found always wins.
                int listIndex = -1;
                float shortestDist = float.MaxValue;
                UEObject targetObj = null;
                for (int i = 0; i < task.subTargetIDList.Count; ++i)
                {
                    UETaskDef.UETask.TaskTarget tt = taskMan.GetTaskTargetTemp(taskTID, (int)task.subTargetIDList[i]);
                    if (tt == null)
                    {
                        continue;
                    }

                    // navigate NPC
                    if(tt.navConfigTID > 0)
                    {
                        DATA_TYPE type;
                        // A sub-target with a nav config is used only when that config resolves to
                        // NPC data; other config types add no candidate.
                        DATA_BASE dataBase = UEGlobal.GetDataMan().GetData(tt.navConfigTID, ID_SPACE.ID_SPACE_CONFIG, out type);
                        if (dataBase == null)
                        {
                            continue;
                        }

                        if (type == DATA_TYPE.DT_NPC_CONFIG)
                        {
                            UENPCMan npcMan = UEGlobal.GetNPCMan();
                            // The NPC lookup needs only the NPC manager.
                            if ( npcMan != null)
                            {
                                List<uint> tidList = new List<uint>();
                                tidList.Add(tt.navConfigTID);
                                UENPCServer npc = npcMan.FindNearestNPC(tidList, false, false, true) as UENPCServer;
                                // The comparison is strict, so on equal distances the earlier
                                // sub-target stays chosen; for example, an NPC at 12 loses to a
                                // monster at 5.
                                if (npc != null && npc.DistToHost < shortestDist)
                                {
                                    listIndex = i;
                                    targetObj = npc;
                                    shortestDist = npc.DistToHost;
                                }
                            }
                        }
                    }
                    else
                    {
                        switch (tt.finishMethod)
                        {
                            case UETaskDef.EFinishMethod.enumTMMonster:
                                UENPCMan npcMan = UEGlobal.GetNPCMan();
                                if ( npcMan != null && tt.targetMonParam != null)
                                {
                                    // Monster targets may list several TIDs, and the nearest NPC
                                    // among all of them is taken.
                                    List<uint> tidList = new List<uint>(tt.targetMonParam.targetMonTIDs);
                                    UENPCMonster npc = npcMan.FindNearestNPC(tidList, true, true, false, true) as UENPCMonster;
                                    if (npc != null && npc.DistToHost < shortestDist)
                                    {
                                        listIndex = i;
                                        targetObj = npc;
                                        shortestDist = npc.DistToHost;
                                    }
                                }
                                break;
                            case UETaskDef.EFinishMethod.enumTMMine:
                                UEMatterMan matterMan = UEGlobal.GetMatterMan();
                                if (matterMan != null && tt.targetMineParam != null)
                                {
                                    UEMatterMine mine = matterMan.FindNearestMine(tt.targetMineParam.targetMineTID);
                                    if (mine != null && mine.DistToHost < shortestDist)
                                    {
                                        listIndex = i;
                                        targetObj = mine;
                                        shortestDist = mine.DistToHost;
                                    }
                                }
                                break;
                        }
                    }
                }

                // The template for the winning index is looked up again so the same rules decide
                // which handler runs for it.
                if (listIndex >= 0 && targetObj != null)
                {
                    UETaskDef.UETask.TaskTarget tt = taskMan.GetTaskTargetTemp(taskTID, (int)task.subTargetIDList[listIndex]);
                    if (tt != null)
                    {
                        // navigate NPC
                        if(tt.navConfigTID > 0)
                        {
                            DATA_TYPE type;
                            DATA_BASE dataBase = UEGlobal.GetDataMan().GetData(tt.navConfigTID, ID_SPACE.ID_SPACE_CONFIG, out type);
                            if (dataBase == null)
                            {
                                return false;
                            }

                            if (type == DATA_TYPE.DT_NPC_CONFIG)
                            {
                                ExecuteTaskNPC(targetObj);
                            }
                        }
                        else
                        {
                            switch (tt.finishMethod)
                            {
                                case UETaskDef.EFinishMethod.enumTMMonster:
                                    ExecuteTaskSkillMonster(targetObj);
                                    break;
                                case UETaskDef.EFinishMethod.enumTMMine:
                                    ExecuteTaskMine(targetObj);
                                    break;
                            }
                        }
                    }
                }
            }
		}

	    return true;
    }	

	/// <summary>
	/// Queues a talk instruction for the chosen NPC so the host talks once tracing gets it there.
	/// </summary>
	void ExecuteTaskNPC(UEObject target)
	{
        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
        if (hostPlayer == null)
        {
            return;
        }

        if (target != null)
        {
            UENPCServer npc = target as UENPCServer;
            if (npc != null)
            {
                // MAKE CHAT
                UEHostInstr hi = new UEHostInstr(INSTR_TYPE.INSTR_TALK);
                hi.SetTalkParam(npc.NID);

                // The follow-up instruction is stored on the FSM before the trace event is raised,
                // so the handling of that event can find it.
                hostPlayer.FSM.AfterMoveInstr = hi;
                hostPlayer.FSM.OnEvent(EVENT_ID.EVENT_HP_TRACE);
            }
        }
    }

	void ExecuteTaskSkillMonster(UEObject target)
	{
        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
        if (hostPlayer == null)
        {
            return;
        }

        if (target != null)
        {
            UENPCMonster monster = target as UENPCMonster;
            if (monster != null)
            {
                // selcet
                if (monster.NID != hostPlayer.GetSelTarget())
                {
                    hostPlayer.UCSelectTarget(monster.NID);
                }
                
                // cmd skill
                UESkill aSkill = UEGlobal.GetActiveSkillID();
                UEHostInstr hi = new UEHostInstr(INSTR_TYPE.INSTR_TASK_KILL_MONSTER);
                hi.SetSkillCastParam(aSkill, monster.NID);
                hi.taskTID = taskTID;
                
                hostPlayer.FSM.AfterMoveInstr = hi;
                hostPlayer.FSM.OnEvent(EVENT_ID.EVENT_HP_TRACE);
            }
        }
    }

	void ExecuteTaskMine(UEObject target)
	{
        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
        if (hostPlayer == null)
        {
            return;
        }
                
        // sieze
        if (target != null)
        {
            UEMatterMine mine = target as UEMatterMine;
            if (mine != null)
            {
                // Queues a mine instruction for the chosen mine's MID, which the INSTR_MINE branch
                // of CanTouchTarget checks for reach.
                UEHostInstr hi = new UEHostInstr(INSTR_TYPE.INSTR_MINE);
                hi.SetMineParam(mine.MID);
                
                hostPlayer.FSM.AfterMoveInstr = hi;
                hostPlayer.FSM.OnEvent(EVENT_ID.EVENT_HP_TRACE);
            }
        }
    }
}
