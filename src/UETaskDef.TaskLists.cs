/*
 * Keeps the client's per-player task state: which tasks have finished, how often counted tasks
 * were done, and the tasks now in progress. FinishedTaskList packs two bits per task ID into a
 * fixed byte array, and TaskFinishCounterMap holds a capped set of counter entries keyed by ID.
 * ActiveTask pairs progress fields (state flags, current and finished target indexes, per-target
 * counts) with the UETask template fetched when it is built, and turns them into scores, progress
 * text and monster or mine checks. ActiveTaskList owns the active tasks and picks main, region,
 * branch and traced tasks for display and monster checks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BelraVex;

public partial class UETaskDef
{
	/**
	 * 已经结束的任务列表
	 */
	public class FinishedTaskList
	{
		public	const	int		VERSION_MAGIC = 14125;
		/// <summary>
		/// Number of tasks with the finished bit set, kept in step by SetTaskFinish and RemoveTask;
		/// InitData takes it as given.
		/// </summary>
		public	uint			taskCount;
		
		public const int		MAX_TASK_FINISHED_COUNT				= 8000;
		/// <summary>
		/// Two bits per task: 8000 tasks need 16000 bits.
		/// </summary>
		public const int		TASK_FINISHED_LIST_BIT_ORDER_BUF_SIZE = MAX_TASK_FINISHED_COUNT * 2;
		/// <summary>
		/// 16000 bits / 8 = 2000 bytes of storage.
		/// </summary>
		public const int		BITSET_DATA_BYTE_NUMBER = MAX_TASK_FINISHED_COUNT * 2 / 8;

		/// <summary>
		/// The bit pair for task ID n sits at bits 2(n-1) and 2(n-1)+1, lowest bit first within
		/// each byte: the first marks finished, the second marks success.
		/// </summary>
		public byte[] bitSet = new byte[BITSET_DATA_BYTE_NUMBER];
		
		public	FinishedTaskList() {}

		/// <summary>
		/// Takes the given array itself as storage, not a copy, along with the count as given; the
		/// bit addressing below assumes BITSET_DATA_BYTE_NUMBER bytes.
		/// </summary>
		public void InitData(uint count, byte[] bitSet)
		{
			this.taskCount = count;
			this.bitSet = bitSet;
		}

		/// <summary>
		/// Maps a task ID to its first bit: ID 1 gives 0, ID 5 gives 8, ID 8000 gives 15998. ID 0,
		/// IDs above 8000 and a missing task manager give -1, which every caller treats as unknown.
		/// </summary>
		private int GetBitPosByTaskID(uint taskID)
		{
			UETaskMan taskMan = UEGlobal.GetTaskMan();
			if( taskMan != null )
			{
				int iTaskID = (int)taskID;
				if( iTaskID > 0 && iTaskID <= MAX_TASK_FINISHED_COUNT )
				{
					return 2 * (iTaskID - 1);
				}
			}

			return -1;
		}

		/// <summary>
		/// Reads one bit; positions outside 0..15999 read as false. Bit 9 lives in byte 1 under
		/// mask 1 &lt;&lt; 1 = 2.
		/// </summary>
		private bool GetBitValue(int bitPos)
		{
			if(bitPos < 0 || bitPos >= TASK_FINISHED_LIST_BIT_ORDER_BUF_SIZE)
			{
				return false;
			}

			int bytePos = bitPos / 8;
			int bitPosInByte = bitPos % 8;
			byte bitMask = (byte)(1 << bitPosInByte);
			return (bitSet[bytePos] & bitMask) > 0 ? true : false;
		}

		/// <summary>
		/// Sets or clears one bit with the same addressing; out-of-range positions are ignored.
		/// </summary>
		private void SetBitValue(int bitPos, bool value)
		{
			if(bitPos < 0 || bitPos >= TASK_FINISHED_LIST_BIT_ORDER_BUF_SIZE)
			{
				return;
			}

			int bytePos = bitPos / 8;
			int bitPosInByte = bitPos % 8;
			byte bitMask = (byte)(1 << bitPosInByte);
			if(value)
			{
				// set bit
				bitSet[bytePos] = (byte)(bitSet[bytePos] | bitMask);
			}
			else
			{
				// clear bit
				bitSet[bytePos] = (byte)(bitSet[bytePos] & (~bitMask));
			}
		}

		/// <summary>
		/// Marks a task finished and stores whether it succeeded. taskCount rises only when the
		/// finished bit was clear, so marking the same task twice, even with another outcome,
		/// counts once. Returns false for IDs outside 1..8000.
		/// </summary>
		public	bool	SetTaskFinish(uint taskID, bool isSuccess = true)
		{
			int bitPos = GetBitPosByTaskID(taskID);
			// Both bits must fit; the largest accepted position, 15998, leaves bit 15999 for the
			// success flag.
			if(bitPos < 0 || bitPos > TASK_FINISHED_LIST_BIT_ORDER_BUF_SIZE - 2) {
				return false;
			}

			if(!GetBitValue(bitPos))
			{
				taskCount ++;
			}

			SetBitValue(bitPos, true);
			SetBitValue(bitPos + 1, isSuccess);
			
			return (true);
		}
		
		/// <summary>
		/// Clears both bits of a task, lowering taskCount only if it was marked finished; removing
		/// an unfinished known task still returns true.
		/// </summary>
		public	bool	RemoveTask(uint taskID)
		{
			int bitPos = GetBitPosByTaskID(taskID);
			if(bitPos < 0)
			{
				return false;
			}

			if(GetBitValue(bitPos))
			{
				taskCount --;
			}

			SetBitValue(bitPos, false);
			SetBitValue(bitPos + 1, false);
			
			return (true);
		}
		
		/// <summary>
		/// Resets the count and swaps in a new zeroed array, so an array handed to InitData is no
		/// longer touched.
		/// </summary>
		public	void	RemoveAll()
		{
			this.taskCount = 0;
			this.bitSet = null;
			this.bitSet = new byte[BITSET_DATA_BYTE_NUMBER];
		}
		
		/// <summary>
		/// The finished bit decides first: clear, or an unknown ID, means FS_NOT_FINISHED;
		/// otherwise the success bit picks FS_FINISH_SUCCESS or FS_FINISH_FAIL.
		/// </summary>
		public	UETaskDef.EFinishState	GetState(uint taskID)
		{
			int bitPos = GetBitPosByTaskID(taskID);
			if(bitPos < 0 || !GetBitValue(bitPos)) {
				return UETaskDef.EFinishState.FS_NOT_FINISHED;
			}
			return (GetBitValue(bitPos + 1) ? UETaskDef.EFinishState.FS_FINISH_SUCCESS : UETaskDef.EFinishState.FS_FINISH_FAIL);
		}

	}

	/**
	 * 任务完成计数项
	 */
	public class TaskFinishCounterEntry
	{
		public uint groupID;        // 计数单位MASK/ 或者是 TaskID
		public uint timeStampDeliver;// 时间戳, 配置的在一定时间内只能进行某些任务, 放弃超时计数
		public uint timeStampComplete;	// Not used! for Save data size
		public uint finishCount;    // 每组任务完成的次数
		public uint updateTime;		// 更新时间，作为清除数据的接口。

		/// <summary>
		/// Adds value but saturates at UInt32.MaxValue instead of wrapping: with finishCount
		/// 4294967290 and value 10 the headroom test fails and the count becomes 4294967295.
		/// </summary>
		public void		IncFinishCount(UInt16 value = 1)
		{
			if( (UInt32.MaxValue - value) > this.finishCount)
			{
				this.finishCount += value;
			}
			else
			{
				this.finishCount = UInt32.MaxValue;
			}
		}
	}

	/**
	 * 任务完成计数集合
	 */
	public class TaskFinishCounterMap
	{
		public	const int VERSION_MAGIC           = 992;
		/// <summary>
		/// Cap on the number of entries; IsFull reports true from this size on.
		/// </summary>
		public  const int TASK_FINISH_TIME_MAX_LEN = 1700;
		/// <summary>
		/// Entries keyed by the ID passed in, which each entry also stores in groupID.
		/// </summary>
		private Dictionary<uint, TaskFinishCounterEntry> innerData = new Dictionary<uint, TaskFinishCounterEntry>();
		public TaskFinishCounterMap()
		{
		}

		/// <summary>
		/// Full at 1700 entries; AddEntry and AddDeliverTime refuse new entries from then on.
		/// </summary>
		public bool		IsFull()
		{
			return innerData.Count >= TASK_FINISH_TIME_MAX_LEN;
		}
		
		/// <summary>
		/// Valid while the count does not exceed the cap; adding through AddEntry never grows the
		/// map past it.
		/// </summary>
		public bool		IsValid()
		{
			return innerData.Count <= TASK_FINISH_TIME_MAX_LEN;
		}
		
		public void		Remove(uint id)
		{
			if(innerData.ContainsKey(id))
			{
				innerData.Remove(id);
			}
		}
		
		public void		RemoveAll()
		{
			innerData.Clear();
		}
		
		/// <summary>
		/// Returns the entry for id, or null when absent.
		/// </summary>
		public TaskFinishCounterEntry		Search(uint id)
		{
			if(innerData.ContainsKey(id))
			{
				return innerData[id]; 
			}
			return null;
		}

		/// <summary>
		/// Returns the existing entry or adds a fresh one with updateTime 0; on a full map with id
		/// absent it returns null.
		/// </summary>
		public TaskFinishCounterEntry		SearchOrCreate(uint id)
		{
			TaskFinishCounterEntry firstEntry = Search(id);
			if( firstEntry == null )
			{
				firstEntry = AddEntry(id, 0);
			}

			return firstEntry;
		}
		
		/// <summary>
		/// Records a deliver time and resets finishCount and updateTime to 0. The full check runs
		/// before the lookup, so on a full map even an existing entry is left unchanged;
		/// AddOrUpdateDeliverTime covers that case by updating existing entries directly.
		/// </summary>
		public void		AddDeliverTime(uint id, uint time)
		{
			if(IsFull())
			{
				return;
			}
			TaskFinishCounterEntry firstEntry = SearchOrCreate(id);
			firstEntry.groupID = id;
			firstEntry.timeStampDeliver = time;
			firstEntry.finishCount = 0; // 时间戳的计数不需要重复
			firstEntry.updateTime = 0;
		}

		/// <summary>
		/// Updates only timeStampDeliver of an existing entry and keeps its count; a new ID goes
		/// through AddDeliverTime, which zeroes the count and is refused when the map is full.
		/// </summary>
		public void		AddOrUpdateDeliverTime(uint id, uint time)
		{
			TaskFinishCounterEntry firstEntry = Search(id);
			if( firstEntry != null )
			{
				firstEntry.timeStampDeliver = time;
			}
			else
			{
				AddDeliverTime(id, time);
			}
		}
		
		/// <summary>
		/// Adds a zeroed entry with the given update time, or returns null when full.
		/// Dictionary.Add throws on an ID already present, so callers that may repeat an ID go
		/// through SearchOrCreate.
		/// </summary>
		public TaskFinishCounterEntry		AddEntry(uint id, uint nextUpdateTime)
		{
			if( IsFull() )
			{
				return null;
			}
			
			TaskFinishCounterEntry dstEntry = new TaskFinishCounterEntry();
			dstEntry.groupID = id;
			dstEntry.timeStampDeliver = 0;
			dstEntry.finishCount = 0;
			dstEntry.updateTime = nextUpdateTime;
			innerData.Add(id, dstEntry);
			return dstEntry;
		}
	}

	/// <summary>
	/// A finished bounty task whose reward is still pending, as stored by
	/// ActiveTaskList.AddBountyFinishData.
	/// </summary>
	public class BountyFinishState
	{
		public uint						taskID;
		public uint						subTargetIndex;
		public uint						quality;
	}

	public class ActiveTask
	{
		// 任务状态标志
		public enum StateFlag
		{
			/// <summary>
			/// Bit flags combined in ActiveTask.taskState, so 0x03 means finished and succeeded;
			/// DoesTaskHasState tests one flag at a time.
			/// </summary>
			TS_NONE		= 0x0,
			TS_FINISHED	= 0x01,
			TS_SUCCESS	= 0x02, // 成功完成
			TS_GIVEUP	= 0x04, // 已经放弃
			TS_ERR_REPORTED		= 0x08, // 超时时错误已经report
			TS_AWARD_NOTIFY_TEAM = 0X10,	// 已经完成并通知队友领取, 但尚未真正完成
			TS_WAITING_FOR_AWARD = 0X20,	// 完成等待领奖
			TS_NEED_CREATE_DUNGEON_ON_AWARD = 0X40,	// 完成后需要副本任务创建副本
			TS_FAILED_WAIT = 0x80, // 任务失败后等待客户端取消
		};
		
		public uint 								taskTID;      // 不唯一

		// 从服务器上传过来的需要的数据
		public int 									taskState;
		public uint									quality;			// 品质
		public uint									timeStampReceiveTask;
		public uint									timeStampLastIO;	// NPC提交时间
		public uint									timeUsedOnLastIO;
		public uint									timeLimit;			// 对于随机派发任务有用
		public long									NPCID;				// 任务NPCID

		// 本地数据
		public UETaskDef.UETask						taskTemp;

		// 起始时间, 用于时间限制的任务计时
		public int									endTime;
		// 下面两个是用于完成目标的保存记录
		public List<uint>							finishedSubTargetList = new List<uint>();
		/// <summary>
		/// Indexes of the targets currently in play. In linear mode (subTargetMode 1)
		/// SetSubTargetFinishedState keeps at most the single next index here.
		/// </summary>
		public List<uint>							subTargetIDList = new List<uint>();
		// 显示用的变量
		
		public List<long> summonedUniteList = new List<long>();
		// 目标的完成度。
		public Dictionary<uint, uint> slotNumMap = new Dictionary<uint, uint>();

		static private DlgMsgBox.DelegateMsgBox acceptQTEOps = null;

		/// <summary>
		/// Stores the ID and fetches the template from the task manager; several methods below test
		/// taskTemp for null before use.
		/// </summary>
		public ActiveTask(uint taskTID)
		{
			this.taskTID = taskTID;
			this.taskTemp = UEGlobal.GetTaskMan().GetTaskTempByID(this.taskTID);
		}

		/// <summary>
		/// Writes 'current/required' into des for a target whose IsShowCurProgress reports a goal
		/// and returns true; otherwise returns false and leaves des unchanged. index is the
		/// target's position in the template's target list.
		/// </summary>
		public bool GetTargetProgressDes(ref string des, int index)
		{
			UETaskMan taskMan = UEGlobal.GetTaskMan();
			if( taskMan != null )
			{
				uint requiredNum = 0;
				UETaskDef.UETask.TaskTarget target = taskMan.GetTaskTargetTemp(taskTID, index);
				if(target != null)
				{
					if(target.IsShowCurProgress(ref requiredNum))
					{
						int progress = 0;
						switch (target.finishMethod)
						{
						case UETaskDef.EFinishMethod.enumTMFinishTask: 
						case UETaskDef.EFinishMethod.enumTMKillPlayer: 
						case UETaskDef.EFinishMethod.enumTMWipeOut: 
						case UETaskDef.EFinishMethod.enumTMEnhanceEquip: 
						case UETaskDef.EFinishMethod.enumTMLearnSkillTime: 
						case UETaskDef.EFinishMethod.enumTMServantLevelUp:
						case UETaskDef.EFinishMethod.enumTMMonster:
						case UETaskDef.EFinishMethod.enumTMItem:
						case UETaskDef.EFinishMethod.enumTMMine:
						case UETaskDef.EFinishMethod.enumTMInstanceTime:
						case UETaskDef.EFinishMethod.enumTMAccCharge:
						case UETaskDef.EFinishMethod.enumTMConsumeVital:
						case UETaskDef.EFinishMethod.enumTMSendFlowers:
						case UETaskDef.EFinishMethod.enumTMSingleCharge:
						{
							// Counted methods take progress from this target's count in
							// slotNumMap, 0 until a count is stored for the index.
							if( slotNumMap.ContainsKey((uint)index))
							{
								progress = (int)slotNumMap[(uint)index];
							}
							break;
						}
						// Fight value and achievement goals show the host player's live figure
						// instead of a stored count; without a host player they show 0.
						case UETaskDef.EFinishMethod.enumTMFightValue:
						{
							UEHostPlayer host = UEGlobal.GetHostPlayer();
							if(host != null)
							{
								progress = host.FightPower;
							}
							break;
						}
						case UETaskDef.EFinishMethod.enumTMAchievementPoint:
						{
							UEHostPlayer host = UEGlobal.GetHostPlayer();
							if(host != null)
							{
								progress = host.Achievement;
							}
							break;
						}
						default:break;
						}

						// With 3 of 10 monsters counted the text is '3/10'; methods not listed
						// above show 0 as current.
						des = progress.ToString() + "/" + requiredNum.ToString();
						return true;
					}
					else
					{
						return false;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Looks only at the first current target and reports whether its navigation config is a
		/// dynamic instance config; subTargetIDList must hold at least one index.
		/// </summary>
		public bool IsTaskHelpTransInstance()
		{
			uint subTargetIndex = this.subTargetIDList[0];
			UETaskDef.UETask.TaskTarget subTarget = taskTemp.taskTargets[(int)subTargetIndex];
			if(subTarget == null)
			{
				return false;
			}
			
			if(subTarget.navConfigTID > 0)
			{
				DATA_TYPE navType;
				DATA_BASE navData = UEGlobal.GetDataMan().GetData(subTarget.navConfigTID, ID_SPACE.ID_SPACE_CONFIG, out navType);
				if(navData!= null && navType == DATA_TYPE.DT_DYNAMIC_INSTANCE_CONFIG)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Counts template targets whose index appears in finishedSubTargetList; listed indexes
		/// beyond the template's target count are not counted.
		/// </summary>
		public int GetFinishedSubtargetCount()
		{
			int ret = 0;
			for(int i = 0; i != taskTemp.taskTargets.Count; ++i)
			{
				if(IsSubTargetFinished((uint)i))
				{
					ret++;
				}
			}
			return ret;
		}

		/// <summary>
		/// True if any current target is a mine target with its param read; indexes past the
		/// template's targets are logged and skipped.
		/// </summary>
		public bool IsNeedGatherMine()
		{
			for(int i = 0; i < subTargetIDList.Count; ++i)
			{
				int index = (int)subTargetIDList[i];
				if(index >= taskTemp.taskTargets.Count)
				{
					UELogMan.LogError("sub target index error! index = " + index + " task id = " + taskTemp.taskId);
					continue;
				}

				UETaskDef.UETask.TaskTarget subTarget = taskTemp.taskTargets[(int)subTargetIDList[i]];
				if(subTarget == null)
				{
					continue;
				}
				
				UETaskDef.EFinishMethod finishMethod = subTarget.finishMethod;
				if(finishMethod != UETaskDef.EFinishMethod.enumTMMine)
				{
					continue;
				}

				if(subTarget.targetMineParam != null)
				{
					return true;
				}
			}

			return false;
		}
		
		/// <summary>
		/// True if any current monster target accepts monsterTID; targets are fetched through the
		/// task manager by task ID rather than from taskTemp directly.
		/// </summary>
		public bool IsTaskMonster(uint monsterTID)
		{
			if ( taskTemp == null )
			{
				return false;
			}
			
			UETaskMan mgr = UEGlobal.GetTaskMan();
			if ( mgr == null )
			{
				return false;
			}

			for(int i = 0; i < subTargetIDList.Count; ++i)
			{
				int subTargetIndex = (int)subTargetIDList[i];
				UETaskDef.UETask.TaskTarget subTarget = mgr.GetTaskTargetTemp(this.taskTID, subTargetIndex);

				if(subTarget == null)
				{
					continue;
				}
				
				UETaskDef.EFinishMethod finishMethod = subTarget.finishMethod;
				if(finishMethod != UETaskDef.EFinishMethod.enumTMMonster)
				{
					continue;
				}

				if(subTarget.targetMonParam != null && 
				   subTarget.targetMonParam.IsTaskMonster(monsterTID))
				{
					return true;
				}
			}

			return false;
		}
		
		/// <summary>
		/// True if any current target is a rename target; bounty and treasure tasks never count,
		/// and a missing template gives false.
		/// </summary>
		public bool IsRenameTask()
		{
			if ( taskTemp == null || taskTemp.IsBounty() || taskTemp.IsTreature() )
			{
				return false;
			}

			for(int i = 0; i < subTargetIDList.Count; ++i)
			{
				int index = (int)subTargetIDList[i];
				if(index >= taskTemp.taskTargets.Count)
				{
					BelraVex.UELogMan.LogError("task temp is not the same with server! id = " + taskTemp.taskId);
					continue;
				}

				UETaskDef.UETask.TaskTarget subTarget = taskTemp.taskTargets[(int)subTargetIDList[i]];
				if(subTarget == null)
				{
					continue;
				}
				
				UETaskDef.EFinishMethod finishMethod = subTarget.finishMethod;
				if(finishMethod == UETaskDef.EFinishMethod.enumTMRename)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Runs the client-side part of the template's fail operations, with talks shown under the
		/// whole-task talk type.
		/// </summary>
		public void HandleTaskFailedOperation()
		{
			if(taskTemp == null)
				return;
			HandleListOfOperation(taskTemp.taskFailOps, true);
		}

		public void HandleTaskCompleteOperation()
		{
			if(taskTemp == null) {
				return;
			}

			HandleListOfOperation(this.taskTemp.taskFinishOps, true);
		}
		
		// 为完成了子任务 做出的操作
		public void HandleSubTargetCompleteOperation(int subIndex)
		{
			// Runs a finished target's own operations, then, in linear mode or once the score
			// reaches targetTotalScore, tells the robot the task ended; in linear mode the robot
			// is told after every target.
			UETaskMan mgr = UEGlobal.GetTaskMan();
			if(taskTemp == null || mgr == null) {
				return;
			}

			UETaskDef.UETask.TaskTarget subTarget = mgr.GetTaskTargetTemp(this.taskTID, subIndex);
			if(subTarget == null) {
				return;
			}

			HandleListOfOperation(subTarget.targetFinishOps, false);
			if(taskTemp.subTargetMode == 1 || GetCurrentScore() >= taskTemp.targetTotalScore) {
				// 任务完成通知
				UERobot robot = UEGlobal.GetRobot();
				if( robot != null )
				{
					robot.EndForTask(taskTID);
				}			
			}
		}

		public void HandleNewTaskOpertation()
		{
			if(taskTemp == null)
				return;
			HandleListOfOperation(taskTemp.taskDeliverOps, true);
		}
		
		// 任务S端-》C端的操作表
		private void HandleListOfOperation(List<UETaskDef.UETask.TaskOperation> operationList, bool isTaskOperation)
		{
			// Acts on only three operation types: follow talks, camera moves and the upgrade
			// prompt; every other type is skipped here. isTaskOperation is true for whole-task
			// lists and false for a target's list.
			if(operationList == null) {
				return;
			}

			for(int i = 0; i < operationList.Count; ++i) 
			{
				UETaskDef.UETask.TaskOperation ops = operationList[i];

				switch(ops.taskOpertaion)
				{
				case UETaskDef.ETaskOperation.enumTOFollowTalk:
				{
					if(ops.followTalkParam != null)
					{
						UEDialogMan dialogmgr = UEGlobal.GetDialogMan();
						if(dialogmgr != null)
						{
							UETalkType talkType = UETalkType.NONE;
							// Whole-task lists show the talk as TASK_FINISH, target lists as
							// TASK_SUB_TARGET_FINISH.
							if(isTaskOperation)
							{
								talkType = UETalkType.TASK_FINISH;
							}
							else
							{
								talkType = UETalkType.TASK_SUB_TARGET_FINISH;
							}

							if(dialogmgr.ShowTalk(ops.followTalkParam.followTalk, talkType))
							{
								if(isTaskOperation)
								{
									DATA_TYPE dataType;
									TALK_PROC talk = UEGlobal.GetDataMan().GetData( ops.followTalkParam.followTalk, ID_SPACE.ID_SPACE_TALK, out dataType ) as TALK_PROC;
									// After a full-screen talk from a whole-task list, task UI
									// refresh is turned off on the host task manager.
									if(talk != null && talk.type == TALK_PROC.TalkType.FULL_SCREEN)
									{
										UEHostTask hostTaskMan = UEGlobal.GetHostTaskMan();
										if(hostTaskMan != null )
										{
											hostTaskMan.canRefreshTaskUI = false;
										}
									}
								}
							}
						}
					}
					break;
				}
				case UETaskDef.ETaskOperation.enumTOCameraMove:
				{
					if(ops.cameraParam != null)
					{
						List<string> animList = new List<string>();
						// Each animation ID is resolved to a path in order, and the whole list is
						// played as one camera animation.
						for(int animIdx = 0; animIdx < ops.cameraParam.cameraAniArray.Length; ++animIdx)
						{
							animList.Add(UEGlobal.GetDataMan().GetPathByID(ops.cameraParam.cameraAniArray[animIdx]));
						}
						
						UECamCtrlMan camCtrl = UEGlobal.GetGameRun().CamCtrlMan;
						if(camCtrl != null)
						{
							camCtrl.PlayCamAnimation(animList, null, false, true, false);
						}
					}
					break;
				}
				case UETaskDef.ETaskOperation.enumTOUpgradeLv:
				{
					//功能：【体验类任务】玩家历练到随服务器进程最高等级，不限制期数；
					//任务完成后弹出提示：当前世界等级为XX级，是否升级达成
					//点击确定：发送消息，完成任务
					UEHostPlayer plr = UEGlobal.GetHostPlayer();
					int serverStage = 0;
					if( plr != null )
					{
						serverStage = plr.ServerStage;
					}

					int lvMax = 0;
					// lvMax ends up one above the configured maximum for the player's server
					// stage; an out-of-range stage or missing config leaves lvMax 0, so no level
					// is below it and the notice branch runs.
					ServerProgressConfig progConfig = UEDataUtil.GetServerProgressConfig();
					if(progConfig != null && serverStage >= 0 && serverStage < progConfig.progress.Length)
					{
						lvMax = progConfig.progress[serverStage].exp_bonus_level_max + 1;//服务器最高级传0的话判断不了
					}

					// A stage maximum of 59 gives lvMax 60, so a level-59 player gets the confirm
					// box and a level-60 player gets the notice.
					if(plr.Level < lvMax)// 未达到服务器最高等级
					{
						string msg = string.Format(UEGlobal.GetString("PLAYER_UPGRADE_DESC"),lvMax);
						//弹提示框，点击提示框确定完成任务
						UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK_CANCEL, msg, UEGlobal.GetString("PLYAER_UPGRADE_TITLE"), delegate(DlgMsgBox.MB_BUTTON whichBtn, object info1, object info2, object info3){
							if (whichBtn == DlgMsgBox.MB_BUTTON.OK)
							{
								UEC2SCmd.PlayerPlaying();
							}
						});
					}
					else
					{//如果历练已满级，显示一条提示“阅历已达上限！”
						UEGlobal.ShowNotify(UEGlobal.GetString("PLAYER_UPGRADE_LV"), DlgTipMan.MessageType.ERROR,false);
					}
					break;
				}
				}
			}
		}

		/// <summary>
		/// Bitwise test of one StateFlag: taskState 0x21 has TS_FINISHED and TS_WAITING_FOR_AWARD
		/// but not TS_SUCCESS.
		/// </summary>
		public bool DoesTaskHasState(StateFlag stateFlag)
		{
			return (taskState & (int)stateFlag) != 0;
		}

		/// <summary>
		/// Records index once. In linear mode the current list is then replaced by the next index,
		/// or emptied after the last target: with three targets, finishing 1 leaves [2] and
		/// finishing 2 leaves [].
		/// </summary>
		public void SetSubTargetFinishedState(uint index)
		{
			if(!finishedSubTargetList.Contains(index))
			{
				finishedSubTargetList.Add(index);
			}

			if(taskTemp.subTargetMode == 1) // 线性
			{// 有一定的隐患， 如果服务端列表发生错误， 客户端list会出现异常
				subTargetIDList.Clear();
				if( index + 1 < taskTemp.taskTargets.Count )
				{
					subTargetIDList.Add(index + 1);
				}
			}
		}

		public bool IsSubTargetFinished(uint index)
		{
			return finishedSubTargetList.Contains(index);
		}

		/// <summary>
		/// Per-target count from slotNumMap, 0 when none has been stored.
		/// </summary>
		private uint GetSubTargetSlotNum(uint index)
		{
			if(slotNumMap.ContainsKey(index))
			{
				return slotNumMap[index];
			}
			return 0;
		}

		// 获得进度的百分比
		public float GetCurrentScoreProgress()
		{
			// Share of targetTotalScore reached, as a float: 30 of 60 gives 0.5. A total of 0
			// makes the float division yield NaN or infinity rather than throw.
			float ret = 0f;
			if(taskTemp != null)
			{
				ret = (float)GetCurrentScore()/(float)taskTemp.targetTotalScore;
			}
			return ret;
		}

		/// <summary>
		/// Score so far. Linear tasks score every target before the current one; other modes add up
		/// each current target's share by its method. A missing template or task manager gives 0.
		/// </summary>
		public uint GetCurrentScore()
		{
			UETaskMan mgr = UEGlobal.GetTaskMan();
			if(taskTemp == null || mgr == null) {
				return 0;
			}

			uint ret = 0;
			// 线性任务的处理
			if(taskTemp.subTargetMode == 1) {
				if(DoesTaskHasState(StateFlag.TS_SUCCESS)) {
					// 任务成功, 分数就是指标
					return taskTemp.targetTotalScore;
				}

				// 查取线性任务的当前分数
				if(subTargetIDList.Count > 0) {
					// Only the first index matters in linear mode: target scores [10, 20, 30] with
					// current index 2 give 10 + 20 = 30. An index past the template's targets logs
					// an error and scores 0.
					uint currentIndex =  subTargetIDList[0];
					if(taskTemp.taskTargets.Count <= currentIndex) {
						UELogMan.LogError("task template is not new!");
						return 0;
					}

					for(int i = 0; i < currentIndex; ++i) {
						ret += (taskTemp.taskTargets[i]).score;
					}
				} else {
					// A linear task with no current index that has not succeeded scores 0.
					return 0;
				}
			} else {
				// Non-linear modes visit only current targets; finished targets no longer listed
				// in subTargetIDList add nothing here.
				for(int j = 0; j < subTargetIDList.Count; ++j) {
					uint currentIndex = subTargetIDList[j];
					uint currentNum = GetSubTargetSlotNum(currentIndex);
					UETaskDef.UETask.TaskTarget subTarget = mgr.GetTaskTargetTemp(taskTID, (int)currentIndex);
					if(subTarget != null) {
						// 不同类型的目标, 按照当前完成的系数进行分数计算,
						switch( subTarget.finishMethod )
						{
						case UETaskDef.EFinishMethod.enumTMMonster:
						if(subTarget.targetMonParam != null)
						{
							// Unsigned integer division happens before the multiply, so 3 of 5
							// kills with score 20 adds 0 and 5 of 5 adds 20; the item, mine, task,
							// player and wipe-out cases below use the same formula.
							ret += currentNum/subTarget.targetMonParam.targetMonNum * subTarget.score;
						}
						break;
						case UETaskDef.EFinishMethod.enumTMItem:
						if(subTarget.targetItemParam != null)
						{
							ret += currentNum/subTarget.targetItemParam.targetItemNum * subTarget.score;
						}
						break;
						case UETaskDef.EFinishMethod.enumTMMine:
						if(subTarget.targetMineParam != null)
						{
							ret += currentNum/subTarget.targetMineParam.targetMineNum * subTarget.score;
						}
						break;
						case UETaskDef.EFinishMethod.enumTMFinishTask:
						if(subTarget.finishTaskParam != null)
						{
							ret += currentNum/subTarget.finishTaskParam.finishTaskTimes * subTarget.score;
						}
						break;
						case UETaskDef.EFinishMethod.enumTMKillPlayer:
						if(subTarget.killPlayerParam != null)
						{
							ret += currentNum/subTarget.killPlayerParam.killPlayerTimes * subTarget.score;
						}
						break;
						case UETaskDef.EFinishMethod.enumTMWipeOut:
						if(subTarget.wipeOurParam != null)
						{
							ret += currentNum/subTarget.wipeOurParam.wipeOutNum * subTarget.score;
						}
						break;
						case UETaskDef.EFinishMethod.enumTMAccCharge:
						{
							// Charge, vital and flower goals use float division instead, so
							// partial progress counts: 300 of 1000 with score 50 gives 0.3 * 50 =
							// 15 before conversion to uint.
							ret += UEMathUtil.FloatToUInt((((float)currentNum)/((float)(long)subTarget.CumulativeCharge)) * subTarget.score);
						}
						break;
						case UETaskDef.EFinishMethod.enumTMConsumeVital:
						{
							ret += UEMathUtil.FloatToUInt((((float)currentNum)/((float)(long)subTarget.ConsumeVital)) * subTarget.score);
						}
						break;
						case UETaskDef.EFinishMethod.enumTMSendFlowers:
						{
							ret += UEMathUtil.FloatToUInt((((float)currentNum)/((float)(long)subTarget.SendFlower)) * subTarget.score);
						}
						break;
						case UETaskDef.EFinishMethod.enumTMStageVar:
						{
							UEWorld theWorld = UEGlobal.GetCurWorld();
							if(theWorld != null)
							{
								if (subTarget.sceneParam != null)
								{
									int currentCount = 0;
									if(theWorld.sceneVarInfo.ContainsKey(subTarget.sceneParam.key))
									{
										currentCount = theWorld.sceneVarInfo[subTarget.sceneParam.key];
									}

									// Progress comes from the current world's scene variable named
									// by key, a missing key counting 0; the int division
									// truncates, so 4 of 5 adds 0.
									ret += (uint)(currentCount /subTarget.sceneParam.num) * subTarget.score;
								}
							}
						}
						break;
						default:
						{
							uint subTargetScore = 0;
							// 大多数 不可重复的任务目标满足条件后为满分
							if(IsSubTargetFinished(currentIndex))
							{
								subTargetScore = subTarget.score;
							}
							
							// A finished repeatable target multiplies its score by its count, so
							// score 5 with a count of 3 adds 15; an unfinished one stays 0
							// whatever its count.
							if(subTarget.repeat)	// 特殊的，可重复要乘以完成次数
							{
								subTargetScore *= currentNum;
							}
							ret += subTargetScore;
						}
						break;
						}
					} else {
						UELogMan.LogError("task template is not new!");
					}
				}
			}

			return ret;
		}

		// Task type == 1, 可展现的地区任务
		public bool IsRegionTaskCanBeShown()
		{
			// Checks in order: the template must be a shown region task; enumIgnore shows it
			// anywhere; being inside the task's region shows it; otherwise any zone condition
			// recorded at load shows it when the player is on that map and within its radius.
			UEWorld curWorld = UEGlobal.GetCurWorld();
			if (taskTemp != null && curWorld != null && taskTemp.IsRegionTask())
			{
				if ( !taskTemp.canBeShown ) 
				{
					return false;
				}
				
				if ( taskTemp.isIgnoreRegionAndMap == (int)UETaskDef.RegionMode.enumIgnore)
				{
					return true;
				}
				
				if ( curWorld.IsInRegion(taskTemp.regionId) )	// 检查是否在区域内
				{
					return true;
				}
				
				// 否则检查地图
				if(taskTemp.regionTaskShowCheckDCIdxList != null && taskTemp.regionTaskShowCheckDCIdxList.Count > 0)
				{
					UEHostPlayer host = UEGlobal.GetHostPlayer();
					if(host != null)
					{
						for(int i = 0; i < taskTemp.regionTaskShowCheckDCIdxList.Count; ++i)
						{
							UETaskDef.UETask.TaskCond deliverCond = taskTemp.taskDeliverConds[taskTemp.regionTaskShowCheckDCIdxList[i]];
							if(deliverCond != null)
							{
								UETaskDef.UETask.TaskCond.ZoneParam zoneParam = deliverCond.zoneParam;
								if (zoneParam != null) 
								{
									// The map must equal the current world's InstanceID and the
									// distance from UEMathUtil.MagnitudeH must not exceed radius,
									// so a player exactly radius away still counts.
									if(zoneParam.zone.mapID == curWorld.InstanceID && UEMathUtil.MagnitudeH(host.GetPos() - zoneParam.zone.pos.pos) <= zoneParam.zone.radius) 
									{ 
										return true;
									}
								}
							}
						}
					}
				}
			}

			return false;
		}
	}

	/// <summary>
	/// Owns the active tasks plus the achievement award list and pending bounty records, and picks
	/// tasks for display and monster checks.
	/// </summary>
	public class ActiveTaskList
	{
		private	List<uint>						achievementAwardList = new List<uint>(); // 成就
		// taskMap 改成 list, 方便查询
		private List<UETaskDef.ActiveTask>		taskList = new List<UETaskDef.ActiveTask>();
		
		/// <summary>
		/// Scratch list reused by GetActiveBranchTask: each call clears and refills it and returns
		/// this same object, so a caller that keeps the result sees it change on the next call.
		/// </summary>
		private	List<UETaskDef.ActiveTask>		list = new List<UETaskDef.ActiveTask>();
		
		// 已经完成但没有领取的赏金任务
		private	List<BountyFinishState>			bountyFinishState = new List<BountyFinishState>();

		public ActiveTaskList()
		{
		}

		public	List<uint>	GetAwardAchievementList()
		{
			return achievementAwardList;
		}

		/// <summary>
		/// Clears only the active tasks; achievement awards and bounty records stay.
		/// </summary>
		public void Clear()
		{
			taskList.Clear();
		}

		/// <summary>
		/// Adopts the caller's list as the award list, not a copy; a null argument keeps the
		/// current list.
		/// </summary>
		public void	InitAwardTaskData( List<uint> data )
		{
			if( data == null )
			{
				return;
			}

			achievementAwardList = data;
		}
		
		public void	AddBountyFinishData( uint taskID, uint quality, uint subTargetIndex )
		{
			BountyFinishState data = new BountyFinishState();
			data.taskID = taskID;
			data.quality = quality;
			data.subTargetIndex = subTargetIndex;
			
			bountyFinishState.Add(data);
		}

		/// <summary>
		/// Returns the first record for taskID, or null.
		/// </summary>
		public BountyFinishState	GetBountyFinishState( uint taskID )
		{
			for(int i = 0; i < bountyFinishState.Count; ++i)
			{
				if(bountyFinishState[i].taskID == taskID)
				{
					return bountyFinishState[i];
				}
			}
			
			return null;
		}

		/// <summary>
		/// Removes only the first record for taskID; AddBountyFinishData does not reject
		/// duplicates, so later ones remain.
		/// </summary>
		public	void		CleanBountyFinishState( uint taskID )
		{
			for(int i = 0; i < bountyFinishState.Count; ++i)
			{
				if(bountyFinishState[i].taskID == taskID)
				{
					bountyFinishState.Remove(bountyFinishState[i]);
					break;
				}
			}	
		}

		// ***成就奖励***
		// 检查成就是否已经获取
		public	bool	CanGetAchievementAward(uint achivementID)
		{
			return achievementAwardList.Contains(achivementID);
		}
		
		// 可以领取的奖励列表
		public	void		AddAwardTask( uint taskID )
		{
			// Adds each ID once; a repeat is logged and ignored.
			if(!achievementAwardList.Contains(taskID))
			{
				achievementAwardList.Add(taskID);
			}
			else
			{
				UELogMan.LogError("add same achievement!");
			}
		}
		
		public  void		RemoveAwardTask( uint taskID )
		{
			if(achievementAwardList.Contains(taskID))
			{
				achievementAwardList.Remove(taskID);
			}
		}

		/// <summary>
		/// Adds the task unless one with the same taskTID is already active, in which case it logs
		/// and keeps the existing one.
		/// </summary>
		public void		AddActiveTask(UETaskDef.ActiveTask newTask)
		{
			for(int i = 0; i < taskList.Count; ++i)
			{
				if(taskList[i].taskTID == newTask.taskTID)
				{
					UELogMan.LogError("already has the task, tid = " + newTask.taskTID);
					return;
				}
			}

			taskList.Add(newTask);
		}
		
		/// <summary>
		/// Removes by reference, so a different ActiveTask object with the same ID stays in the
		/// list.
		/// </summary>
		public void 		RemoveActiveTask(UETaskDef.ActiveTask newTask)
		{
			taskList.Remove(newTask);
		}
		
		public UETaskDef.ActiveTask GetActiveTaskByID(uint taskID)
		{
			for(int i = 0, ie = taskList.Count; i < ie; ++i)
			{
				UETaskDef.ActiveTask task = taskList[i];
				if(task.taskTID == taskID)
				{
					return task;
				}
			}
			
			return null;
		}

		/// <summary>
		/// First key task whose template is shown, in list order; tasks without a template are
		/// skipped.
		/// </summary>
		public UETaskDef.ActiveTask GetActiveMainTask()
		{
			for(int i = 0, ie = taskList.Count; i < ie; ++i)
			{
				UETaskDef.ActiveTask task = taskList[i];
				if( task.taskTemp != null && task.taskTemp.taskType == UETaskDef.TaskType.TASK_KEY && task.taskTemp.canBeShown)
				{
					return task;
				}
			}
			
			return null;
		}
		
		/** 优先显示地区任务, 如果没有地区任务, 显示其他任务*/
		public UETaskDef.ActiveTask	GetActiveRegionTask()
		{
			// First region task with a template that IsRegionTaskCanBeShown accepts, in list
			// order.
			for(int i = 0, ie = taskList.Count; i < ie; ++i)
			{
				UETaskDef.ActiveTask task = taskList[i];
				if ( task.taskTemp != null && 
				     task.taskTemp.taskType == UETaskDef.TaskType.TASK_REGION && 
				     task.IsRegionTaskCanBeShown())
				{
					return task;
				}
			}
			
			return null;
		}

		/// <summary>
		/// Same search, limited to templates whose reginShowMode matches showMode.
		/// </summary>
		public UETaskDef.ActiveTask	GetActiveRegionTask(UETaskDef.ReginShowMode showMode)
		{
			for(int i = 0, ie = taskList.Count; i < ie; ++i)
			{
				UETaskDef.ActiveTask task = taskList[i];
				if(task.taskTemp == null || task.taskTemp.reginShowMode != (int)showMode)
				{
					continue;
				}

				if ( task.taskTemp != null && 
				    task.taskTemp.taskType == UETaskDef.TaskType.TASK_REGION && 
				    task.IsRegionTaskCanBeShown())
				{
					return task;
				}
			}
			
			return null;
		}

		/// <summary>
		/// With no feeder list, returns every shown branch task. With one, returns the active tasks
		/// for the feeder's task IDs in feeder order, without checking type or canBeShown; IDs not
		/// active are dropped.
		/// </summary>
		public List<UETaskDef.ActiveTask> GetActiveBranchTask()
		{
			list.Clear();
			List<UIDataFeederTask> lstFeederTask = UIDataUtil.GetLstFeederTask();
			// 没有任务选择推送也得给玩家推任务
			if (lstFeederTask==null)
			{
				for(int i = 0; i < taskList.Count; ++i)
				{
					if( taskList[i].taskTemp != null && taskList[i].taskTemp.taskType == UETaskDef.TaskType.TASK_BRANCH && taskList[i].taskTemp.canBeShown)
					{
						list.Add(taskList[i]);
					}
				}
			}
			else
			{
				
				for(int i = 0; i < lstFeederTask.Count; i++)
				{
					UETaskDef.ActiveTask task = GetActiveTaskByID((uint)lstFeederTask[i].task_id);
					if(task!=null)
					{
						list.Add(task);
					}
				}
			}

			return list;
		}
		
		/// <summary>
		/// Checks tasks in priority order and returns true at the first that accepts the monster:
		/// when neither IsHostInInstance nor IsHostInChaosMazeMap holds, the traced branch task or,
		/// if there is none, the main task; then the shown region task; then the traced task.
		/// </summary>
		public	bool	IsTaskMonster(uint monsterTID)
		{
			UEHostTask taskMgr = UEGlobal.GetHostTaskMan();
			if(taskMgr == null)
			{
				return false;
			}

			if ( !UEPlayerUtil.IsHostInInstance() && !UEPlayerUtil.IsHostInChaosMazeMap() )
			{
				// 检测支线任务
				UETaskDef.ActiveTask task = taskMgr.GetTraceBranchTask();
				if ( task != null )
				{
					if ( task.IsTaskMonster(monsterTID) )
					{
						return true;
					}
				}
				else
				{
					task = GetActiveMainTask();
					if ( task != null && task.IsTaskMonster(monsterTID) )
					{
						return true;
					}
				}
			}
			
			// 检测地区任务
			UETaskDef.ActiveTask regionTask = GetActiveRegionTask();
			if ( regionTask != null && regionTask.IsTaskMonster(monsterTID) )
			{
				return true;
			}
			
			// 检测追踪任务
			UETaskDef.ActiveTask traceTask = taskMgr.GetTraceTask();
			if ( traceTask != null && traceTask.IsTaskMonster(monsterTID) )
			{
				return true;
			}
			
			return false;
		}
		
		/// <summary>
		/// TASK_TOTAL_BASIC_TYPES counts every active task; any other type counts tasks whose
		/// template has that type, and an empty list gives 0.
		/// </summary>
		public int GetTaskCountWithSameType(UETaskDef.TaskType type)
		{
			if(taskList != null && taskList.Count > 0)
			{
				if(type == UETaskDef.TaskType.TASK_TOTAL_BASIC_TYPES)
				{
					return taskList.Count;
				}

				int count = 0;
				for(int i = 0; i < taskList.Count; i++)
				{
					if( taskList[i] != null && taskList[i].taskTemp != null && taskList[i].taskTemp.taskType == type )
					{
						count++;
					}
				}
				return count;
			}
			return 0;
		}
	}
}
