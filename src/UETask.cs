/*
 * Reads task templates from a binary stream into nested UETask objects and answers questions about
 * them. UETask.ReadData consumes the header fields in a fixed order and then hands the stream to
 * TaskCond, TaskOperation and TaskTarget. Each of those reads a type tag and then only the payload
 * class that tag selects, leaving every other param field null. The award getters walk the finish
 * operations of the task and of each target, summing or picking the matching payloads, with
 * experience scaled by per-level coefficients from TASK_FIX_CONFIG. TaskTm and OpenTimeParam
 * compare configured calendar points with the server's local time to decide whether a time window
 * is open and how long it lasts. The stream carries no field tags, so every ReadData must consume
 * exactly the bytes written for it or all later records shift.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using BelraVex;

public partial class UETaskDef
{
	/// <summary>
	/// One row of GetItemAwards' result: itemId is copied from AwardItemInfo.itemTemplID and count
	/// from its itemNum; both start at 0.
	/// </summary>
	public class TaskItemAward
	{
		public UInt32 itemId=0;
		public UInt32 count=0;
	}

	/// <summary>
	/// A task template. Its list fields start empty in the constructor and are filled only by
	/// ReadData, so the award getters and ActiveTask see real data only after one ReadData call on
	/// a fresh instance; a second call would append a second copy of every list.
	/// </summary>
	public class UETask
	{
		private const int TASK_ARRAY_ELEMENT_MAX_NUM = 4;
		/// <summary>
		/// Fixes the length of TaskCond.TaskParam.premTasks at 16 entries, the room available for
		/// prerequisite task records read from the stream.
		/// </summary>
		private const int MAX_DELIVER_ITEM_COUNT = 16;

		public uint										taskId;
		public uint										taskName;
		public uint										taskDesc;
		
		public uint										taskQuality;
		
		// 可展现标志
		public bool										canBeShown;
		// 导航半径 
		public float navRadius;

		// 强制追踪 导航
		public bool forceTrace;

		// 任务类型
		public TaskType									taskType;
		
		// 地区任务相关
		public uint regionId;
		/// <summary>
		/// Compared as an int with UETaskDef.ReginShowMode in
		/// ActiveTaskList.GetActiveRegionTask(showMode), so 0 selects enumShowInRegin and 1 selects
		/// enumShowInOther.
		/// </summary>
		public int										reginShowMode;
		/// <summary>
		/// When equal to RegionMode.enumIgnore (1), ActiveTask.IsRegionTaskCanBeShown shows a shown
		/// region task anywhere, without checking the player's region or zone.
		/// </summary>
		public int isIgnoreRegionAndMap;

		// 目标是个集合， 但只有一个被使用
		public int subTargetMode;

		// 随机目标数量，=0 表示不存在此随机配置
		public byte randomTargetNum = 0;

		// 逻辑控制
		public bool										deadUnreceive;
		public bool										finishTask;
		public bool										deadFail;
		public bool										logoutFail;
		public uint										timeLimit;
		public bool										absTime;
		public uint										availFrequency;
		public uint										timeInterval;
		public bool										canRedo;
		// Client Only 任务失败后可重接
		public bool										canRedoAfterFailure;
		public bool										clearAsGiveUp;
		public bool										needRecord;

		public enum ETaskTriggerTiming
		{
			// 任务仅被动状态触发类型
			enumTTTNone			= 0,
			// 任务慢速自动触发类型
			enumTTTSlowAuto		= 1,
			// 任务瞬间自动触发类型
			enumTTTFastAuto		= 2
		};	
		public ETaskTriggerTiming						tiggerTiming;
		// 用作task和target之间的关联, 默认采用全部通知, 只有标志使能的任务使用Task.target进行触发
		public bool										clientTrigManually;

		public bool										deathTrig;
		public bool										recFinishCount;
		public bool										incEvenWhenFail;
		
		// 任务一个生命周期内的完成次数， 默认为0， 不计次数
		public uint										maxFinishCount;
		/// <summary>
		/// Calendar point of the finish-count reset; the value made in the constructor is replaced
		/// with a fresh TaskTm inside ReadData before its six fields are read.
		/// </summary>
		public TaskTm									finishClearTime;
		public ClearType								finishTimeType;
		
		// TRUE表示任务结束的时候会清除任务NPC
		public bool										clearSummonedUnitsOnEnd;
		public bool										finishWhenSummonMonsterLost;


		// Target common
		public uint targetTotalScore;

		// 任务前提条件-客户端屏蔽操作
		public List<TaskCond>							taskDeliverConds;
		public List<TaskCond>							taskFailConds;
		
		// 承接操作
		public List<TaskOperation>						taskDeliverOps;
		
		// 目标需求
		public List<TaskTarget>							taskTargets;
		
		// 失败操作
		public List<TaskOperation>						taskFailOps;
		// 完成操作
		public List<TaskOperation>						taskFinishOps;

		/// <summary>
		/// Navigation target. MapPos is a struct held in a field, so navParam.ReadData in ReadData
		/// fills this field's own storage rather than a copy.
		/// </summary>
		public MapPos navParam = new MapPos();
		public int InstanceTemplateID;
		public bool createInstance;
		public TaskFinishType finishType;
		
		/// <summary>
		/// Positions in taskDeliverConds of the conditions that carry a zoneParam, recorded while
		/// ReadData loads them; ActiveTask.IsRegionTaskCanBeShown visits only these positions
		/// instead of scanning every condition.
		/// </summary>
		public List<Int32> regionTaskShowCheckDCIdxList = new List<Int32>();
		
		/// <summary>
		/// Creates the six condition, operation and target lists empty so ReadData can append to
		/// them and the getters can loop over them even when nothing has been read yet.
		/// </summary>
		public UETask()
		{
			taskDeliverConds	= new List<TaskCond>();
			taskFailConds = new List<TaskCond>();
				
			taskDeliverOps		= new List<TaskOperation>();
			taskTargets			= new List<TaskTarget>();
			
			taskFailOps = new List<TaskOperation>();
			taskFinishOps = new List<TaskOperation>();
			
			finishClearTime = new TaskTm();
		}
		
		/// <summary>
		/// Reads one template. The order of reads is the record layout: fixed scalar fields with
		/// the nav position, then six Int32-counted lists (deliver conditions, fail conditions,
		/// deliver operations, targets with targetTotalScore just before their count, finish
		/// operations, fail operations), then the instance flag, instance template ID and finish
		/// type. Nothing is tagged, so reordering or skipping one read shifts every later field.
		/// </summary>
		public void ReadData(BinaryReader br)
		{
			taskId					= br.ReadUInt32();
			taskName				= br.ReadUInt32();
			taskDesc				= br.ReadUInt32();
			taskQuality				= br.ReadUInt32();
			
			// Each bool is stored as one byte; any nonzero byte counts as true.
			canBeShown				= br.ReadByte() != 0 ? true : false;
			navParam.ReadData(br);
			navRadius				= br.ReadSingle();
			forceTrace				= br.ReadByte() != 0 ? true : false;
			
			// The type is read as a raw Int32 and cast, so a value with no TaskType member is kept
			// as is and simply fails every Is* predicate below.
			taskType				= (TaskType)br.ReadInt32();
			regionId				= br.ReadUInt32();
			/// 优先级高
			isIgnoreRegionAndMap	= br.ReadInt32();
			reginShowMode			= br.ReadInt32();
			subTargetMode			= br.ReadInt32();
			randomTargetNum			= br.ReadByte();
			deadUnreceive			= br.ReadByte() != 0 ? true : false;
			finishTask				= br.ReadByte() != 0 ? true : false;
			deadFail				= br.ReadByte() != 0 ? true : false;
			logoutFail				= br.ReadByte() != 0 ? true : false;
			timeLimit				= br.ReadUInt32();
			absTime					= br.ReadByte() != 0 ? true : false;
			availFrequency			= br.ReadUInt32();
			timeInterval			= br.ReadUInt32();
			canRedo					= br.ReadByte() != 0 ? true : false;
			canRedoAfterFailure		= br.ReadByte() != 0 ? true : false;
			clearAsGiveUp			= br.ReadByte() != 0 ? true : false;
			needRecord				= br.ReadByte() != 0 ? true : false;
			// Trigger timing is a 4-byte Int32 while the flags around it are single bytes; the
			// widths must match the stream exactly or the rest of the record misaligns.
			tiggerTiming			= (UETask.ETaskTriggerTiming)br.ReadInt32();
			clientTrigManually		= br.ReadByte() != 0 ? true : false;
			deathTrig				= br.ReadByte() != 0 ? true : false;
			recFinishCount			= br.ReadByte() != 0 ? true : false;
			incEvenWhenFail			= br.ReadByte() != 0 ? true : false;
			maxFinishCount			= br.ReadUInt32();
			finishClearTime = new TaskTm();
			finishClearTime.ReadData(br);
			finishTimeType			= (ClearType)br.ReadInt32();
			clearSummonedUnitsOnEnd		= br.ReadByte() != 0 ? true : false;
			finishWhenSummonMonsterLost	= br.ReadByte() != 0 ? true : false;
			// 载入任务接取条件
			int taskDeliverCondNum = br.ReadInt32();
			// A count of zero, or a negative count, reads no conditions and leaves the list empty.
			for(int i = 0; i < taskDeliverCondNum; ++i)
			{
				TaskCond cond = new TaskCond();
				cond.ReadData(br);
				// Only a condition of type enumTCOpenZone creates zoneParam, so this records where
				// the zone conditions sit: for conditions [level, zone, item] the index list
				// becomes [1].
				if(cond.zoneParam != null)
				{
					regionTaskShowCheckDCIdxList.Add(i);
				}
				taskDeliverConds.Add(cond);
			}
			
			// Fail conditions share the TaskCond layout, but their zone conditions are not
			// indexed, so only deliver conditions feed the region display check.
			int taskFailCondNum = br.ReadInt32();
			for(int i = 0; i < taskFailCondNum; ++i)
			{
				TaskCond cond = new TaskCond();
				cond.ReadData(br);
				taskFailConds.Add(cond);
			}
			
			// 载入任务承接操作
			int taskDeliverOpNum	= br.ReadInt32();
			// Deliver operations are the list ActiveTask.HandleNewTaskOpertation passes to
			// HandleListOfOperation.
			for(int i = 0; i < taskDeliverOpNum; ++i)
			{
				TaskOperation op = new TaskOperation();
				op.ReadData(br);
				taskDeliverOps.Add(op);
			}
			
			// 载入目标
			targetTotalScore		= br.ReadUInt32();
			// Each target reads its own header, payload and finish operations, so a target's size
			// varies with its finish method.
			int targetPointNum		= br.ReadInt32();
			for(int i = 0; i < targetPointNum; ++i)
			{
				TaskTarget targets = new TaskTarget();
				targets.ReadData(br);
				taskTargets.Add(targets);
			}
			
			// 载入任务完成操作表
			int taskFinishOpNum		= br.ReadInt32();
			// Finish operations come before fail operations in the stream; the award getters read
			// finish operations only.
			for(int i = 0; i < taskFinishOpNum; ++i)
			{
				TaskOperation op = new TaskOperation();
				op.ReadData(br);
				taskFinishOps.Add(op);
			}
			
			// 载入任务失败操作表
			int taskFailOpNum		= br.ReadInt32();
			// Fail operations are what ActiveTask.HandleTaskFailedOperation runs.
			for(int i = 0; i < taskFailOpNum; ++i)
			{
				TaskOperation op = new TaskOperation();
				op.ReadData(br);
				taskFailOps.Add(op);
			}

			// Trailing fields follow the fail operations; the finish type is stored as UInt32 and
			// cast, and DoNeedClientGetAward compares it with TaskFinishType.CLIENT.
			createInstance			= br.ReadByte() != 0 ? true : false;
			InstanceTemplateID		= br.ReadInt32();
			
			finishType				= (TaskFinishType)(br.ReadUInt32());
		}

		/// <summary>
		/// Returns the task_factor entry of the TASK_FIX_CONFIG record tempID for level lv, where
		/// level 1 maps to index 0. A missing record, a record of another type or a level past the
		/// table yields 0, which turns any experience reward scaled by it into 0.
		/// </summary>
		public static float GetLVExpCoef(uint tempID, uint lv)
		{
			DATA_TYPE dataType;
			// GetData fills dataType; the as-cast gives null both when the record is absent and
			// when it is of another type, and both cases end in 0.
			TASK_FIX_CONFIG data = UEGlobal.GetDataMan().GetData(tempID, ID_SPACE.ID_SPACE_CONFIG, out dataType) as TASK_FIX_CONFIG;
			// lv is unsigned, so lv 0 wraps lv - 1 to uint.MaxValue, which fails the length test
			// and returns 0 instead of indexing.
			if( data != null && lv - 1 < data.task_factor.Length )
			{
				return data.task_factor[lv-1];
			}
			
			return 0;
		}

		/// <summary>
		/// Each predicate below tests taskType against a single TaskType value; ActiveTask uses
		/// IsRegionTask for region display and IsBounty with IsTreature to exclude tasks from
		/// IsRenameTask.
		/// </summary>
		public bool IsKeyTask()
		{
			return taskType == TaskType.TASK_KEY;
		}

		public bool IsRegionTask()
		{
			return taskType == TaskType.TASK_REGION;
		}
		
		public bool IsAchievement()
		{
			return taskType == TaskType.TASK_ACHIEVEMENT;
		}
		
		public bool IsAdventure()
		{
			return taskType == TaskType.TASK_ADVENTURE;
		}
		
		public bool IsBounty()
		{
			return taskType == TaskType.TASK_BOUNTY;
		}
		
		public bool IsDaily()
		{
			return taskType == TaskType.TASK_DAILY;
		}
		
		public bool IsActivity()
		{
			return taskType == TaskType.TASK_ACTIVITY;
		}
		
		public bool IsTreature()
		{
			return taskType == TaskType.TASK_TREASURE;
		}
		
		public bool IsBranch()
		{
			return taskType == TaskType.TASK_BRANCH;
		}
		
		public bool IsRandomInst()
		{
			return taskType == TaskType.TASK_RANDOM_INST;
		}
		// 客户端需要通知服务端进度更新的类型
		public bool DoNeedFreshSceneVar()
		{
			// True as soon as any target finishes by enumTMStageVar, the method whose progress
			// GetCurrentScore reads from the current world's scene variables; an empty target list
			// gives false.
			for(int i = 0 ; i < taskTargets.Count; i++)
			{
				if(taskTargets[i].finishMethod == EFinishMethod.enumTMStageVar)
				{
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// Totals vitality granted on completion: the task's finish operations plus every target's
		/// finish operations. Deliver and fail operations are not counted. A task granting 10 on
		/// finish and 5 on each of two targets returns 20.
		/// </summary>
		public uint GetVitalityAwardPoint()
		{
			uint awardPoint = 0;
			awardPoint	+= DoGetVitalityAward(taskFinishOps);

			for(int i = 0 ; i < taskTargets.Count ; ++i )
			{
				awardPoint	+= DoGetVitalityAward(taskTargets[i].targetFinishOps);
			}

			return awardPoint;
		}
		
		/// <summary>
		/// Adds awardVital of each enumTOVital operation whose vitalParam was read; a null list, or
		/// operations of other types, add nothing. The achievement, gold, diamond and experience
		/// helpers below follow the same pattern for their own operation type.
		/// </summary>
		public static uint DoGetVitalityAward(List<TaskOperation> operationList)
		{
			uint awardPoint = 0;
			if (null != operationList)
			{
				for(int i = 0 ; i < operationList.Count ; ++i )
				{
					if ( operationList[i].taskOpertaion == ETaskOperation.enumTOVital
						&& operationList[i].vitalParam != null )
					{
						awardPoint	+= operationList[i].vitalParam.awardVital;
					}
				}
			}
			return awardPoint;
		}

		/// <summary>
		/// Same sum as GetVitalityAwardPoint, taken over enumTOAchievementPoint operations.
		/// </summary>
		public uint GetAchievementAwardPoint()
		{
			uint awardPoint = 0;
			awardPoint	+= DoGetAchievementAward(taskFinishOps);
			
			for(int i = 0 ; i < taskTargets.Count ; ++i )
			{
				awardPoint	+= DoGetAchievementAward(taskTargets[i].targetFinishOps);
			}
			
			return awardPoint;
		}
		
		public static uint DoGetAchievementAward(List<TaskOperation> operationList)
		{
			uint awardPoint = 0;
			if (null != operationList)
			{
				for(int i = 0 ; i < operationList.Count ; ++i )
				{
					if ( operationList[i].taskOpertaion == ETaskOperation.enumTOAchievementPoint
						&& operationList[i].achievementParam != null )
					{
						awardPoint	+= operationList[i].achievementParam.awardAchievementPoint;
					}
				}
			}
			return awardPoint;
		}
		
		/// <summary>
		/// Gold is summed as long from moneyParam.money of enumTOBindMoney operations; the money
		/// revise fields are not applied here, unlike experience in DoGetEXPAward.
		/// </summary>
		public long GetGoldAwardPoint()
		{
			long awardPoint = 0;
			awardPoint	+= DoGetGoldAward(taskFinishOps);
			
			for(int i = 0 ; i < taskTargets.Count ; ++i )
			{
				awardPoint	+= DoGetGoldAward(taskTargets[i].targetFinishOps);
			}
			
			return awardPoint;
		}
		
		public static long DoGetGoldAward(List<TaskOperation> operationList)
		{
			long awardPoint = 0;
			if (null != operationList)
			{
				for(int i = 0 ; i < operationList.Count ; ++i )
				{
					if ( operationList[i].taskOpertaion == ETaskOperation.enumTOBindMoney
						&& operationList[i].moneyParam != null )
					{
						awardPoint  += operationList[i].moneyParam.money;
					}
				}
			}
			return awardPoint;
		}
		
		/// <summary>
		/// Diamonds are the awardBindCash of enumTOBindCash operations, summed over finish and
		/// target finish operations.
		/// </summary>
		public uint GetDiamondAwardPoint()
		{
			uint awardPoint = 0;
			awardPoint	+= DoGetDiamondAward(taskFinishOps);
			
			for(int i = 0 ; i < taskTargets.Count ; ++i )
			{
				awardPoint	+= DoGetDiamondAward(taskTargets[i].targetFinishOps);
			}
			
			return awardPoint;
		}
		
		public static uint DoGetDiamondAward(List<TaskOperation> operationList)
		{
			uint awardPoint = 0;
			if (null != operationList)
			{
				for(int i = 0 ; i < operationList.Count ; ++i )
				{
					if ( operationList[i].taskOpertaion == ETaskOperation.enumTOBindCash
						&& operationList[i].bindCashParam != null )
					{
						awardPoint += operationList[i].bindCashParam.awardBindCash;
					}
				}
			}
			return awardPoint;
		}
		
		/// <summary>
		/// Total experience from finish and target finish operations, each scaled by DoGetEXPAward.
		/// Revised rewards read the host player's current level, so the result can change as the
		/// player levels.
		/// </summary>
		public long GetExpAwardPoint()
		{
			long exp = 0L;
			exp += DoGetEXPAward(taskFinishOps);
			
			for(int i = 0 ; i < taskTargets.Count ; ++i )
			{
				exp += DoGetEXPAward(taskTargets[i].targetFinishOps);
			}
			
			return exp;
		}
		
		/// <summary>
		/// For each enumTOExp operation, picks one scaling rule by priority: expFix, then
		/// expRevise, then expDefaultRevise with a configured default table; with none set,
		/// awardExp is added unscaled. Each scaled value is awardExp times a level coefficient,
		/// truncated toward zero by the long cast.
		/// </summary>
		public static long DoGetEXPAward(List<TaskOperation> operationList)
		{
			long exp = 0L;
			SPECIAL_ID_CONFIG specialConf = UEDataUtil.GetSpecialIDConfig();
			// A missing SPECIAL_ID_CONFIG leaves the default table ID at 0, which turns off the
			// expDefaultRevise branch; such operations then add their raw awardExp.
			uint taskFixConfID = specialConf == null ? 0 : (uint)specialConf.default_task_fix_conf_id;
			
			if( operationList != null )
			{
				for(int i = 0; i < operationList.Count; ++i)
				{
					if ( operationList[i].taskOpertaion == UETaskDef.ETaskOperation.enumTOExp && operationList[i].expParam != null )
					{
						long p = operationList[i].expParam.awardExp;
						if ( operationList[i].expParam.expFix )
						{
							uint lv = operationList[i].expParam.expReviseLev; // 按照实际玩家的等级策划配置的，理论上不会超过AgePerLv表的最大等级
							// Scales by the coefficient at expReviseLev itself, so the player's
							// level plays no part: awardExp 1000 with a coefficient of 1.2 gives
							// 1200.
							p = (long)(operationList[i].expParam.awardExp * GetLVExpCoef(operationList[i].expParam.expReviseTID, lv));
						}
						else if ( operationList[i].expParam.expRevise )
						{
							// No host player counts as level 0, whose coefficient lookup returns
							// 0, so the revised reward becomes 0.
							uint level =(uint)(UEGlobal.GetHostPlayer() == null ? 0 : UEGlobal.GetHostPlayer().Level);
							uint reviseLevel = level;
							// A nonzero expReviseLev caps the level used: level 40 with a cap of
							// 30 reads the coefficient for 30, while level 25 reads 25. A cap of 0
							// means no cap.
							if(operationList[i].expParam.expReviseLev > 0)
							{
								reviseLevel = (uint)Mathf.Min((float)level, operationList[i].expParam.expReviseLev);
							}
							p = (long)(operationList[i].expParam.awardExp * GetLVExpCoef(operationList[i].expParam.expReviseTID, reviseLevel));
						}
						else if ( operationList[i].expParam.expDefaultRevise && taskFixConfID > 0)
						{
							// The default rule scales by the host level in the table named by the
							// special config, with no cap.
							uint lv =(uint)(UEGlobal.GetHostPlayer() == null ? 0 : UEGlobal.GetHostPlayer().Level);
							p = (long)(operationList[i].expParam.awardExp * GetLVExpCoef(taskFixConfID, lv));
						}
						// p still holds the raw awardExp when no scaling flag applied.
						exp += p;
					}
				}
			}
			return exp;
			
		}
		
		/// <summary>
		/// Returns the template ID of the first item award in the finish operations that fits the
		/// profession and level, and writes its amount into count. Only taskFinishOps is searched,
		/// not target finish operations. With no match it returns 0 and leaves count as the caller
		/// passed it.
		/// </summary>
		public uint GetFirstItemAwardID(int prof,ref uint count, int lv = 0)
		{
			uint itemID = 0;
			for ( int i = 0; i < taskFinishOps.Count; ++i )
			{
				if ( taskFinishOps[i].taskOpertaion == ETaskOperation.enumTOItem && taskFinishOps[i].itemParam != null )
				{
					for ( int j = 0; j < taskFinishOps[i].itemParam.awardItemNum; ++j )
					{
						// A row with prof 0 applies to every profession.
						if ( taskFinishOps[i].itemParam.awardItems[j].prof == prof || taskFinishOps[i].itemParam.awardItems[j].prof == 0 )
						{
							// lv 0 turns the level filter off. Otherwise lv must be at least lvMin
							// and, when lvMax is nonzero, at most lvMax: a row 10..20 accepts 15
							// and rejects 25, and a row with lvMin 10 and lvMax 0 accepts any
							// level from 10 up.
							if ( lv == 0 ||(lv >= taskFinishOps[i].itemParam.awardItems[j].lvMin && (taskFinishOps[i].itemParam.awardItems[j].lvMax == 0 || lv <= taskFinishOps[i].itemParam.awardItems[j].lvMax))) 
							{
								
								count = taskFinishOps[i].itemParam.awardItems[j].itemNum;
								return taskFinishOps[i].itemParam.awardItems[j].itemTemplID;
							}
						}
					}
				}
			}
			return itemID; 
		}
		
		/// <summary>
		/// Collects every item award in the finish operations that fits prof and lv by the same
		/// rules as GetFirstItemAwardID, in operation and row order, stopping once armNum rows are
		/// collected; armNum 0 means no limit.
		/// </summary>
		public List<TaskItemAward> GetItemAwards(int prof,int armNum,int lv = 0)
		{
			List<TaskItemAward> itemList = new List<TaskItemAward>();
			for ( int i = 0; i < taskFinishOps.Count; ++i )
			{
				if ( taskFinishOps[i].taskOpertaion == ETaskOperation.enumTOItem && taskFinishOps[i].itemParam != null )
				{
					for ( int j = 0; j < taskFinishOps[i].itemParam.awardItemNum; ++j )
					{
						// The cap is checked before the filters, so with armNum 2 the third
						// matching row and every later row are skipped while the loops keep
						// running.
						if (armNum == 0 || itemList.Count< armNum )
						{
							if ( taskFinishOps[i].itemParam.awardItems[j].prof == prof || taskFinishOps[i].itemParam.awardItems[j].prof == 0 )
							{
								if ( lv == 0 ||(lv >= taskFinishOps[i].itemParam.awardItems[j].lvMin && (taskFinishOps[i].itemParam.awardItems[j].lvMax == 0 || lv <= taskFinishOps[i].itemParam.awardItems[j].lvMax))) 
								{
									TaskItemAward itemInfo = new TaskItemAward();
									itemInfo.count = taskFinishOps[i].itemParam.awardItems[j].itemNum;
									itemInfo.itemId = taskFinishOps[i].itemParam.awardItems[j].itemTemplID;
									itemList.Add(itemInfo);
								}
							}
						}
					}
				}
			}
			return itemList; 
		}
		
		/**
		 * 是否包括需要在客户端领奖的操作
		 */
		public bool DoNeedClientGetAward()
		{
			return finishType == TaskFinishType.CLIENT;
		}

		/// <summary>
		/// A configured calendar point, compared field by field with a DateTime at minute
		/// resolution; seconds are never compared. wday counts Monday as 1 through Sunday as 7, the
		/// numbering task_week_map produces from DayOfWeek.
		/// </summary>
		public struct TaskTm
		{
			public int year;
			public int month;
			public int day;
			public int hour;
			public int min;
			public int wday;
			/// <summary>
			/// Six Int32 fields, 24 bytes, in the order year, month, day, hour, minute, weekday.
			/// </summary>
			public void	ReadData(BinaryReader br)
			{
				year	= br.ReadInt32();
				month	= br.ReadInt32();
				day		= br.ReadInt32();
				hour	= br.ReadInt32();
				min		= br.ReadInt32();
				wday	= br.ReadInt32();
			}
			/// <summary>
			/// True only if this point is strictly later than time, compared from year down to
			/// minute. Against 10:30:45 on the same day a point of 10:30 is not after it; against
			/// 10:29 it is.
			/// </summary>
			public bool After(DateTime time)
			{
				if(year < time.Year) return false;
				if(year > time.Year) return true;
				if(month < time.Month) return false;
				if(month > time.Month) return true;
				if(day < time.Day) return false;
				if(day > time.Day) return true;
				if(hour < time.Hour) return false;
				if(hour > time.Hour) return true;
				if(min <= time.Minute) return false;
				return true;
			}

			/// <summary>
			/// True if this point is at or before time: equality down to the minute counts as
			/// before, so a window start of 10:30 is already open at 10:30:00.
			/// </summary>
			public bool Before(DateTime time)
			{
				if(year > time.Year) return false;
				if(year < time.Year) return true;
				if(month > time.Month) return false;
				if(month < time.Month) return true;
				if(day > time.Day) return false;
				if(day < time.Day) return true;
				if(hour > time.Hour) return false;
				if(hour < time.Hour) return true;
				if(min > time.Minute) return false;
				return true;
			}
			
			// 相对天
			public bool AfterPerDay(DateTime time)
			{
				// Per-day variant of After: only hour and minute are compared, so the result
				// repeats every day and the end minute itself is excluded.
				if(hour < time.Hour) return false;
				if(hour > time.Hour) return true;
				if(min <= time.Minute) return false;
				return true;
			}
			
			/// <summary>
			/// Per-day counterpart of Before, inclusive of the same minute; IsInOpenTime pairs it
			/// with AfterPerDay for daily windows.
			/// </summary>
			public bool BeforePerDay(DateTime time)
			{
				if(hour > time.Hour) return false;
				if(hour < time.Hour) return true;
				if(min > time.Minute) return false;
				return true;
			}
			
			// 相对月
			public bool AfterPerMonth (DateTime time, bool isLastDay)
			{
				// Per-month variant comparing day, hour and minute. On the last day of a month
				// isLastDay stops a larger configured day from counting as later, so an end day of
				// 31 in a 30-day month is compared by hour and minute as if it fell today.
				if(day < time.Day) return false;
				if(!isLastDay && day > time.Day) return true;
				if(hour < time.Hour) return false;
				if(hour > time.Hour) return true;
				if(min <= time.Minute) return false;
				return true;
			}
			
			public bool BeforePerMonth(DateTime time, bool isLastDay)
			{
				// A start day below today's means the window opened earlier this month. On the
				// last day of a month a larger start day, such as 31 in February, falls through to
				// the hour test as if the start were today.
				if(day < time.Day) return true;
				if(!isLastDay && day > time.Day) return false;
				if(hour > time.Hour) return false;
				if(hour < time.Hour) return true;
				if(min > time.Minute) return false;
				return true;
			}
			
			// 相对周
			public bool AfterPerWeek(DateTime time)
			{
				// task_week_map turns DayOfWeek, where Sunday is 0, into the wday numbering, so
				// Sunday becomes 7 and Monday stays 1; weekday, hour and minute are then compared,
				// strict like After.
				int wday_base = task_week_map[(int)time.DayOfWeek];
				if(wday < wday_base) return false;
				if(wday > wday_base) return true;
				if(hour < time.Hour) return false;
				if(hour > time.Hour) return true;
				if(min <= time.Minute) return false;
				return true;
			}
			
			/// <summary>
			/// Weekly counterpart of Before, inclusive of the current minute, with the same weekday
			/// mapping.
			/// </summary>
			public bool BeforePerWeek(DateTime time)
			{
				int wday_base = task_week_map[(int)time.DayOfWeek];
				if(wday > wday_base) return false;
				if(wday < wday_base) return true;
				if(hour > time.Hour) return false;
				if(hour < time.Hour) return true;
				if(min > time.Minute) return false;
				return true;
			}
		};
		
		/// <summary>
		/// Three floats, 12 bytes, read as x, y, z into pos.
		/// </summary>
		public struct ZoneVert
		{
			public Vector3 pos;
			public void ReadData(BinaryReader br)
			{
				pos.x	= br.ReadSingle();
				pos.y	= br.ReadSingle();
				pos.z	= br.ReadSingle();
			}
		};

		/// <summary>
		/// Five 4-byte fields, 20 bytes per entry of RepuParam.premRepus.
		/// </summary>
		public struct PremRepuInfo
		{
			public int type;
			public int incType;
			public uint id;
			public uint min;
			public uint max;
			public void ReadData(BinaryReader br)
			{
				type	= br.ReadInt32();
				incType	= br.ReadInt32();
				id		= br.ReadUInt32();
				min		= br.ReadUInt32();
				max 	= br.ReadUInt32();
			}
		};

		/// <summary>
		/// One prerequisite task record of 5 bytes: a UInt32 task ID and a signed state byte.
		/// </summary>
		public struct TaskProcessInfo
		{
			public uint taskId;
			public SByte state;
			public void ReadData(BinaryReader br)
			{
				taskId	= br.ReadUInt32();
				state	= br.ReadSByte();
			}
		};
		
		/// <summary>
		/// 8 bytes per entry: task ID and required finish count.
		/// </summary>
		public struct FinishTaskCountInfo
		{
			public uint taskId;
			public uint count;
			public void ReadData(BinaryReader br)
			{
				taskId	= br.ReadUInt32();
				count	= br.ReadUInt32();
			}
		};

		public struct PremSkillInfo
		{
			public uint skillId;
			public uint skillLv;
			public void ReadData(BinaryReader br)
			{
				skillId	= br.ReadUInt32();
				skillLv	= br.ReadUInt32();
			}
		};
		
		/// <summary>
		/// 10 bytes per entry: two UInt32 fields, then two one-byte flags.
		/// </summary>
		public struct PremBuffInfo
		{
			public uint buffId;
			public uint minBuffStack;	// 最小层数
			public bool premExistMeet;
			public bool taken; // 扣下
			public void ReadData(BinaryReader br)
			{
				buffId			= br.ReadUInt32();
				minBuffStack	= br.ReadUInt32();
				premExistMeet	= br.ReadByte() != 0;
				taken			= br.ReadByte() != 0;			
			}
		};
		
		/// <summary>
		/// 10 bytes per entry, laid out like PremBuffInfo: two UInt32 fields, then two flag bytes.
		/// </summary>
		public struct PremItemInfo
		{
			public uint itemTemplID;
			public uint itemNum;
			public bool checkEquipment;
			public bool deposit;
			public void ReadData(BinaryReader br)
			{
				itemTemplID		= br.ReadUInt32();
				itemNum			= br.ReadUInt32();
				checkEquipment	= br.ReadByte() != 0;
				deposit			= br.ReadByte() != 0;
			}
		};
		
		/// <summary>
		/// One open window: an Int32 type that selects the date, month, week or day rules in
		/// IsInOpenTime, followed by start and end TaskTm values, 52 bytes in total.
		/// </summary>
		public struct TaskOpenTime
		{
			public ETaskTmType type;
			public TaskTm start;
			public TaskTm end;
			public void ReadData(BinaryReader br)
			{
				type	= (ETaskTmType)br.ReadInt32();
				// start and end are struct fields, so their ReadData fills them in place.
				start.ReadData(br);
				end.ReadData(br);
			}
		};

		/// <summary>
		/// One deliver or fail condition. ReadData sets at most one param field, the one matching
		/// deliverCondType, and all others stay null, so readers test the field they need for null
		/// rather than trusting the type alone.
		/// </summary>
		public class TaskCond
		{
			public ETaskCondition deliverCondType;
			
			// Client side param
			// 任务接取条件
			public TaskCond.LVParam lvParam					= null;
			public TaskCond.FightParam fightParam			= null;
			public TaskCond.TitleParam titleParam			= null;
			public TaskCond.VitalParam vitalParam			= null;
			public TaskCond.BattleScoreParam battleScoreParam	= null;
			public TaskCond.RepuParam repuParam				= null;
			public TaskCond.TaskParam taskParam				= null;
			public TaskCond.FinishTaskParam finishTaskParam	= null;
			public TaskCond.ClsParam clsParam				= null;
			public TaskCond.PKValueParam pkValueParam		= null;
			public TaskCond.SkillParam skillParam			= null;
			public TaskCond.BuffParam buffParam				= null;
			public TaskCond.AchievementParam achievementParam	= null;
			public TaskCond.ItemParam itemParam				= null;
			public TaskCond.OpenTimeParam openTimeParam		= null;
			public TaskCond.WorldParam worldParam			= null;
			public TaskCond.ZoneParam zoneParam				= null;
			public TaskCond.SceneParam sceneParam			= null;
			public TaskCond.CardParam cardParam				= null;
			public TaskCond.LeagueMemberParam leagueMemberParam = null;
			public TaskCond.MoneyParam moneyParam			= null;
			public TaskCond.CashParam cashParam				= null;
			public TaskCond.GenderParam genderParam			= null;
			public TaskCond.BindParam bindParam				= null;
			public TaskCond.VipParam vipParam				= null;
			public TaskCond.MarryParam marryParam			= null;
			public TaskCond.IntimacyParam intimacyParam		= null;
			public TaskCond.FactionParam factionParam		= null;
			public TaskCond.CreateTimeParam createTimeParam	= null;
			public TaskCond.CashNumParam cashNumParam		= null;
			
			public void ReadData(BinaryReader br)
			{
				deliverCondType = (ETaskCondition)br.ReadInt32();
				// For types with no case, such as enumTCNone and enumTCLua, only the 4-byte type
				// is consumed, so the stream must hold nothing more for them.
				switch(deliverCondType)
				{
				case ETaskCondition.enumTCLevel:
					lvParam = new LVParam();
					lvParam.ReadData(br);
					break;
				case ETaskCondition.enumTCFight:
					fightParam = new FightParam();
					fightParam.ReadData(br);
					break;
				case ETaskCondition.enumTCTilte:
					titleParam = new TitleParam();
					titleParam.ReadData(br);
					break;
				case ETaskCondition.enumTCVital:
					vitalParam = new VitalParam();
					vitalParam.ReadData(br);
					break;
				case ETaskCondition.enumTCBattleScore:
					battleScoreParam = new BattleScoreParam();
					battleScoreParam.ReadData(br);
					break;
				case ETaskCondition.enumTCRepu:
					repuParam = new RepuParam();
					repuParam.ReadData(br);
					break;
				case ETaskCondition.enumTCTask:
					taskParam = new TaskParam();
					taskParam.ReadData(br);
					break;
				case ETaskCondition.enumTCFinishTaskCount:
					finishTaskParam = new FinishTaskParam();
					finishTaskParam.ReadData(br);
					break;
				case ETaskCondition.enumTCCls:
					clsParam = new ClsParam();
					clsParam.ReadData(br);
					break;
				case ETaskCondition.enumTCPKValue:
					pkValueParam = new PKValueParam();
					pkValueParam.ReadData(br);
					break;
				case ETaskCondition.enumTCSkill:
					skillParam = new SkillParam();
					skillParam.ReadData(br);
					break;
				case ETaskCondition.enumTCBuff:
					buffParam = new BuffParam();
					buffParam.ReadData(br);
					break;
				case ETaskCondition.enumTCAchievementPoint:
					achievementParam = new AchievementParam();
					achievementParam.ReadData(br);
					break;
				case ETaskCondition.enumTCItem:
					itemParam = new ItemParam();
					itemParam.ReadData(br);
					break;
				case ETaskCondition.enumTCOpenTime:
					openTimeParam = new OpenTimeParam();
					openTimeParam.ReadData(br);
					break;
				case ETaskCondition.enumTCOpenRegion:
					worldParam = new WorldParam();
					worldParam.ReadData(br);
					break;
				case ETaskCondition.enumTCOpenZone:
					zoneParam = new ZoneParam();
					zoneParam.ReadData(br);
					break;
				case ETaskCondition.enumTCKeyValue:
					sceneParam = new SceneParam();
					sceneParam.ReadData(br);
					break;
				case ETaskCondition.enumTCCard:
					cardParam = new CardParam();
					cardParam.ReadData(br);
					break;
				case ETaskCondition.enumTCLeagueMember:
					leagueMemberParam = new LeagueMemberParam();
					leagueMemberParam.ReadData(br);
					break;
				case ETaskCondition.enumTCMoney:
					moneyParam = new MoneyParam();
					moneyParam.ReadData(br);
					break;
				case ETaskCondition.enumTCCash:
					cashParam = new CashParam();
					cashParam.ReadData(br);
					break;
				case ETaskCondition.enumTCGender:
					genderParam = new GenderParam();
					genderParam.ReadData(br);
					break;
				case ETaskCondition.enumTCBindState:
					bindParam = new BindParam();
					bindParam.ReadData(br);
					break;
				case ETaskCondition.enumTCVIPLevel:
					vipParam = new VipParam();
					vipParam.ReadData(br);
					break;
				case ETaskCondition.enumTCMarry:
					marryParam = new MarryParam();
					marryParam.ReadData(br);
					break;
				case ETaskCondition.enumTCIntimacy:
					intimacyParam = new IntimacyParam();
					intimacyParam.ReadData(br);
					break;
				case ETaskCondition.enumTCFaction:
					factionParam = new FactionParam();
					factionParam.ReadData(br);
					break;
				case ETaskCondition.enumTCCreateDays:
					createTimeParam = new CreateTimeParam();
					createTimeParam.ReadData(br);
					break;
				case ETaskCondition.enumTCOnlyCash:
					cashNumParam = new CashNumParam();
					cashNumParam.ReadData(br);
					break;
				}
			}
			
			public class LVParam
			{
				// 等级条件
				public uint premLvMin = 0;
				public uint premLvMax = 0;
				
				/// <summary>
				/// 8 bytes: minimum level, then maximum level.
				/// </summary>
				public void ReadData(BinaryReader br)
				{
					premLvMin		= br.ReadUInt32();
					premLvMax		= br.ReadUInt32();
				}
			};
			
			public class FightParam
			{
				// 战斗力条件
				public uint premFightMin = 0;
				public uint premFightMax = 0;
				
				/// <summary>
				/// 8 bytes: minimum, then maximum fight value.
				/// </summary>
				public void ReadData(BinaryReader br)
				{
					premFightMin	= br.ReadUInt32();
					premFightMax	= br.ReadUInt32();
				}
			};
			
			public class TitleParam
			{
				// 称号条件
				public bool premTitleCond		= false;
				public uint premTitleNum		= 0;
				// uint[premTitleNum] uint32[premTitle]
				public uint[] premTitles = null;
				
				/// <summary>
				/// Reads a flag byte, a UInt32 count and that many title IDs; a count of 0 leaves
				/// an empty array, not null.
				/// </summary>
				public void ReadData(BinaryReader br)
				{
					premTitleCond		= br.ReadByte() != 0;
					premTitleNum		= br.ReadUInt32();
					premTitles = new uint[premTitleNum];				
					for(uint i=0; i < premTitleNum; ++i)
					{
						premTitles[i]	= br.ReadUInt32();
					}
				}
			};
			
			public class VitalParam
			{
				// 活力条件
				public bool premVitalDeposit	= false;
				public uint premVital			= 0;
				
				/// <summary>
				/// 5 bytes: a deposit flag byte, then the vitality amount.
				/// </summary>
				public void ReadData(BinaryReader br)
				{
					premVitalDeposit	= br.ReadByte() != 0;
					premVital			= br.ReadUInt32();
				}
			};
			
			public class BattleScoreParam
			{
				// 战场积分
				public uint premBattleScoreMin		= 0;
				public uint premBattleScoreMax		= 0;
				public bool premBattleScoreDeposite	= false;
				
				/// <summary>
				/// 9 bytes: minimum, maximum, then a flag byte.
				/// </summary>
				public void ReadData(BinaryReader br)
				{
					premBattleScoreMin		= br.ReadUInt32();
					premBattleScoreMax		= br.ReadUInt32();
					premBattleScoreDeposite	= br.ReadByte() != 0;
				}
			};
			
			public class RepuParam
			{
				// 玩家声望条件
				public bool premRepuCond		= false;
				public bool premRepuDeposit		= false;
				public uint premRepuNum			= 0;
				// uint32[premRepuNum] PremRepu[premRepuNum]
				public PremRepuInfo[] premRepus = null;
				
				/// <summary>
				/// Two flag bytes, a UInt32 count, then that many 20-byte PremRepuInfo entries.
				/// </summary>
				public void ReadData(BinaryReader br)
				{
					premRepuCond		= br.ReadByte() != 0;
					premRepuDeposit		= br.ReadByte() != 0;
					premRepuNum			= br.ReadUInt32();
					premRepus = new PremRepuInfo[premRepuNum];
					for(uint i=0; i<premRepuNum; ++i)
					{
						premRepus[i] = new PremRepuInfo();
						premRepus[i].ReadData(br);
					}
				}
			};
			
			/// <summary>
			/// Prerequisite tasks: a flag byte, a UInt32 count and that many 5-byte TaskProcessInfo
			/// records, stored in an array of MAX_DELIVER_ITEM_COUNT (16) entries made before any
			/// read.
			/// </summary>
			public class TaskParam
			{
				// 前置任务条件
				public bool premTaskCond			= false;
				public uint premTaskNum				= 0;
				// Pro[premTaskNum] PremTask[16]
				public TaskProcessInfo[] premTasks  = new TaskProcessInfo[MAX_DELIVER_ITEM_COUNT];
				
				public void ReadData(BinaryReader br)
				{
					premTaskCond		= br.ReadByte() != 0;
					premTaskNum			= br.ReadUInt32();
					// Only the first premTaskNum slots are written; later slots keep default
					// values, so readers stop at premTaskNum rather than the array length.
					for(uint i=0; i<premTaskNum; ++i)
					{
						premTasks[i] = new TaskProcessInfo();
						premTasks[i].ReadData(br);
					}
				}
			};
			
			public class FinishTaskParam
			{
				// 完成累计轮数条件
				public bool premFinishTaskCond		= false;
				public uint premFinishTaskNum		= 0;
				// Count[premFinishTaskNum] CountOrTime[premFinishTaskNum]
				public FinishTaskCountInfo[] premFinishTasks = null;
				
				/// <summary>
				/// A flag byte, a UInt32 count and that many 8-byte FinishTaskCountInfo entries.
				/// </summary>
				public void ReadData(BinaryReader br)
				{
					premFinishTaskCond		= br.ReadByte() != 0;
					premFinishTaskNum		= br.ReadUInt32();
					premFinishTasks = new FinishTaskCountInfo[premFinishTaskNum];
					for(uint i=0; i<premFinishTaskNum; ++i)
					{
						premFinishTasks[i] = new FinishTaskCountInfo();
						premFinishTasks[i].ReadData(br);
					}		
				}
			};
			
			/// <summary>
			/// Professions: a UInt32 count and that many IDs written into an array of 7 entries
			/// made beforehand; entries past premProfNum stay 0.
			/// </summary>
			public class ClsParam
			{
				// 职业
				public uint premProfNum	= 0;
				public uint[] premProf	= new uint[7];
				
				public void ReadData(BinaryReader br)
				{
					premProfNum = br.ReadUInt32();
					for(uint i = 0; i < premProfNum; ++i)
					{
						premProf[i]	= br.ReadUInt32();
					}
				}
			};
			
			public class PKValueParam
			{
				// PK值
				public uint premPKValueMin	= 0;
				public uint premPKValueMax	= 0;

				public void ReadData(BinaryReader br)
				{
					premPKValueMin	= br.ReadUInt32();
					premPKValueMax	= br.ReadUInt32();
				}
			};
			
			public class SkillParam
			{
				// 技能条件
				public bool premSkillCond		= false;
				public uint premSkillNum		= 0;
				// uint32[premSkillNum] PremSkill[premSkillNum]
				public PremSkillInfo[] premSkills = null;
				
				/// <summary>
				/// A flag byte, a UInt32 count and that many 8-byte PremSkillInfo entries.
				/// </summary>
				public void ReadData(BinaryReader br)
				{
					premSkillCond		= br.ReadByte() != 0;
					premSkillNum		= br.ReadUInt32();
					premSkills = new PremSkillInfo[premSkillNum];
					for(uint i = 0; i < premSkillNum; ++i)
					{
						premSkills[i] = new PremSkillInfo();
						premSkills[i].ReadData(br);
					}
				}
			};
			
			public class BuffParam
			{
				// Buff条件
				public bool premBuffCond		= false;
				public uint premBuffNum			= 0;
				// uint32[premBuffNum] PremBuff[premBuffNum]
				public PremBuffInfo[] premBuffs	= null;
				
				/// <summary>
				/// A flag byte, a UInt32 count and that many 10-byte PremBuffInfo entries.
				/// </summary>
				public void ReadData(BinaryReader br)
				{
					premBuffCond		= br.ReadByte() != 0;
					premBuffNum			= br.ReadUInt32();
					premBuffs = new PremBuffInfo[premBuffNum];
					for(uint i = 0; i < premBuffNum; ++i)
					{
						premBuffs[i] = new PremBuffInfo();
						premBuffs[i].ReadData(br);
					}
				}
			};
			
			public class AchievementParam
			{
				// 成就点数
				public uint achievementPoint = 0;

				public void ReadData(BinaryReader br)
				{
					achievementPoint = br.ReadUInt32();
				}
			};
			
			public class ItemParam
			{
				// 携带物品
				public bool premItemCond		= false;
				public uint premItemNum			= 0;
				// uint32[premItemNum] PremItem[premItemNum]
				public PremItemInfo[] premItems	= null;
				
				/// <summary>
				/// A flag byte, a UInt32 count and that many 10-byte PremItemInfo entries.
				/// </summary>
				public void ReadData(BinaryReader br)
				{
					premItemCond		= br.ReadByte() != 0;
					premItemNum			= br.ReadUInt32();
					premItems = new PremItemInfo[premItemNum];
					for(uint i = 0; i < premItemNum; ++i)
					{
						premItems[i] = new PremItemInfo();
						premItems[i].ReadData(br);
					}
				}
			};
			
			/// <summary>
			/// Open-time condition: a UInt32 count and that many TaskOpenTime windows, checked by
			/// IsInOpenTime and GetNextOpenTime against the server's local time from the game
			/// object.
			/// </summary>
			public class OpenTimeParam
			{
				// 任务是否在时间开放条件
				// uint32 premOpenTimeNum OpenTime[premOpenTimeNum]
				public uint premOpenTimeNum			= 0;
				public TaskOpenTime[] premOpenTime	= null;
				
				public void ReadData(BinaryReader br)
				{
					premOpenTimeNum = br.ReadUInt32();
					premOpenTime = new TaskOpenTime[premOpenTimeNum];
					for(uint i = 0; i < premOpenTimeNum; ++i)
					{
						premOpenTime[i] = new TaskOpenTime();
						premOpenTime[i].ReadData(br);
					}
				}
				
				/// <summary>
				/// Returns true when the server time falls inside any window, scanning in stored
				/// order and stopping at the first hit, and writes the seconds left until that
				/// window closes into leftTime. It returns false, leaving leftTime untouched, when
				/// there is no game object, no window or no open window.
				/// </summary>
				public bool IsInOpenTime(ref int leftTime)
				{
					UEGame game = UEGlobal.GetGame();
					if(game == null)
					{
						return false;
					}
					if(premOpenTimeNum > 0)
					{	// 先不用 GetLocalTime() 函数, 因为对于时区概念比较模糊, 客户端和服务端又可能不一致
						DateTime curTime = game.GetServLocalTime();
						// True only on the last day of a month: adding one day changes the month,
						// so January 31 gives true and January 30 gives false. The month rules use
						// it so end days past the month's length act as that last day.
						bool isLastDay = (curTime.AddDays(1.0).Month != curTime.Month);
						for(uint i = 0; i < premOpenTimeNum; ++i)
						{
							bool inOpenTime = false;
							TaskOpenTime info = premOpenTime[i];
							switch(info.type)
							{
							case ETaskTmType.enumTaskTimeDate:
								// A date window is open from start inclusive to end exclusive,
								// both to the minute.
								inOpenTime = info.start.Before(curTime) && info.end.After(curTime);
								if(inOpenTime)
								{
									// The end instant has seconds 0, so leftTime counts to the
									// start of the end minute: end 20:00 with now 19:59:30 gives
									// 30.
									DateTime dt2 = new DateTime(info.end.year, info.end.month, info.end.day, info.end.hour, info.end.min, 0);
									TimeSpan ts = new TimeSpan(dt2.Ticks - curTime.Ticks);
									leftTime = (int)ts.TotalSeconds;
								}
								break;
							case ETaskTmType.enumTaskTimeDay:
								// When the end hour is not below the start hour the window lies
								// within one day, so both bounds must hold at once.
								if(info.end.hour >= info.start.hour)
								{
									inOpenTime = info.start.BeforePerDay(curTime) && info.end.AfterPerDay(curTime);
									if(inOpenTime)
									{
										// Seconds to the end minute: end 18:30 at 17:10:20 gives
										// 1*3600 + 20*60 - 20 = 4780.
										leftTime = (info.end.hour - curTime.Hour) * 3600 + (info.end.min - curTime.Minute) * 60 - curTime.Second;
									}
								}
								else
								{
									// An end hour below the start hour wraps past midnight, so
									// being at or after the start or before the end is enough:
									// 22:00 to 02:00 is open at 23:30 and at 01:00.
									inOpenTime = info.start.BeforePerDay(curTime) || info.end.AfterPerDay(curTime);
									if(inOpenTime)
									{
										// Before midnight the end falls tomorrow; after midnight
										// it falls later today.
										if(info.end.AfterPerDay(curTime))
										{
											leftTime = (info.end.hour - curTime.Hour) * 3600 + (info.end.min - curTime.Minute) * 60 - curTime.Second;
										}
										else
										{
											// Seconds to midnight plus seconds from midnight to
											// the end: at 23:30:00 with end 02:00, (0*3600 + 30*60
											// - 0) + 2*3600 + 0 = 9000.
											leftTime = ((23 - curTime.Hour) * 3600 + (60 - curTime.Minute) * 60 - curTime.Second) + info.end.hour * 3600 + info.end.min * 60;
										}
									}
								}
								break;
							case ETaskTmType.enumTaskTimeMonth:
								// Monthly windows repeat each month between the start and end day,
								// hour and minute, with the last-day rule of BeforePerMonth and
								// AfterPerMonth.
								inOpenTime = info.start.BeforePerMonth(curTime, isLastDay) && info.end.AfterPerMonth(curTime, isLastDay);
								if(inOpenTime)
								{
									// The end day is clamped to the month's length, so an end day
									// of 31 counts down to day 30 in April.
									int days = DateTime.DaysInMonth(curTime.Year, curTime.Month);
									if(days > info.end.day)
									{
										days = info.end.day;
									}
									// The +1 minute counts through the end minute: end day 20 at
									// 18:00, now day 20 at 17:30:00, gives 0 + 3600 + (0 + 1 - 30)
									// * 60 - 0 = 1860 seconds.
									leftTime = (days - curTime.Day) * 3600 * 24 + (info.end.hour - curTime.Hour) * 3600 + (info.end.min + 1 - curTime.Minute) * 60 - curTime.Second;
								}
								break;
							case ETaskTmType.enumTaskTimeWeek:
								inOpenTime = info.start.BeforePerWeek(curTime) && info.end.AfterPerWeek(curTime);
								if(inOpenTime)
								{
									// The day difference uses the same Monday 1 to Sunday 7
									// numbering: end Friday (5) at 20:00, now Wednesday (3) at
									// 20:00:00, gives 2*86400 + 0 + 60 - 0 = 172860 seconds.
									leftTime = (info.end.wday - task_week_map[(int)curTime.DayOfWeek]) * 3600 * 24 + (info.end.hour - curTime.Hour) * 3600 + (info.end.min + 1 - curTime.Minute) * 60 - curTime.Second;
								}
								break;
							}
							if(inOpenTime)
							{
								return true;
							}
						}
					}
					return false;
				}
				
				/// <summary>
				/// Puts in nextOpenTime the earliest candidate start across all windows. The return
				/// value is hasOpenTime, set by the day, week and month rules and by a date window
				/// whose start has passed, not by whether a candidate was found. With no game
				/// object it returns false and nextOpenTime is the default DateTime.
				/// </summary>
				public bool GetNextOpenTime(out DateTime nextOpenTime)
				{
					nextOpenTime = new DateTime();
					UEGame game = UEGlobal.GetGame();
					if(game == null)
					{
						return false;
					}
					bool hasOpenTime = false;
					DateTime curTime = game.GetServLocalTime();
					bool foundNextTime = false;
					bool isLastDay = (curTime.AddDays(1.0).Month != curTime.Month);
					for(uint i = 0; i < premOpenTimeNum; ++i)
					{
						TaskOpenTime info = premOpenTime[i];
						DateTime start = new DateTime();
						switch(info.type)
						{
						case ETaskTmType.enumTaskTimeDate:
							// A date window's candidate is its configured start; once that start
							// is at or before now, the candidate moves one day later.
							start = new DateTime(info.start.year, info.start.month, info.start.day, info.start.hour, info.start.min, 0);
							if(info.start.Before(curTime))
							{
								start = start.AddDays(1.0);
								hasOpenTime = true;
							}
							break;
						case ETaskTmType.enumTaskTimeDay:
							// Daily: today's date at the start time, moved to tomorrow when that
							// time is at or before now, so 08:00 checked at 09:15 yields tomorrow
							// 08:00.
							start = new DateTime(curTime.Year, curTime.Month, curTime.Day, info.start.hour, info.start.min, 0);
							if(info.start.BeforePerDay(curTime))
							{
								start = start.AddDays(1.0);
							}
							hasOpenTime = true;
							break;
						case ETaskTmType.enumTaskTimeMonth:
							// Builds the date in the current year and month; an invalid day for
							// that month throws ArgumentOutOfRangeException.
							start = new DateTime(curTime.Year, curTime.Month, info.start.day, info.start.hour, info.start.min, 0);
							// Once this month's start has passed, the same day next month;
							// AddMonths uses the next month's last day when the day does not exist
							// there.
							if(info.start.BeforePerMonth(curTime, isLastDay))
							{
								start = start.AddMonths(1);
							}
							hasOpenTime = true;
							break;
						case ETaskTmType.enumTaskTimeWeek:
							start = new DateTime(curTime.Year, curTime.Month, curTime.Day, info.start.hour, info.start.min, 0);
							int wday = task_week_map[(int)curTime.DayOfWeek];
							// Days from today to the start weekday, pushed a week ahead once this
							// week's start has passed: a Monday (1) start checked on Wednesday (3)
							// gives -2, then +7, so 5 days ahead.
							int days = info.start.wday - wday;
							if(info.start.BeforePerWeek(curTime))
							{
								days += 7;
							}
							start = start.AddDays((double)days);
							hasOpenTime = true;
							break;
						}
						// 如果有多个开放时间的话, 只取最近的一个
						if(!foundNextTime || nextOpenTime > start)
						{
							nextOpenTime = start;
							foundNextTime = true;
						}
					}
					return hasOpenTime;
				}
			};
			
			/// <summary>
			/// Region condition: a UInt32 count and that many region IDs.
			/// </summary>
			public class WorldParam
			{
				// 活跃条件
				public uint regionNum		= 0;
				public uint[] regionIDS		= null;
				
				public void ReadData(BinaryReader br)
				{
					// 区域列表
					regionNum			= br.ReadUInt32();
					regionIDS			= new uint[regionNum];
					for(uint i = 0; i < regionNum; ++i)
					{
						regionIDS[i]	= br.ReadUInt32();
					}
				}
			};
			
			/// <summary>
			/// Zone condition holding one MapZone. A non-null zoneParam is what makes
			/// UETask.ReadData record this condition's index for the region task display check.
			/// </summary>
			public class ZoneParam
			{
				// 活跃条件
				public MapZone zone = null;
				
				public void ReadData(BinaryReader br)
				{
					// 区域
					zone = new MapZone();
					zone.ReadData(br);
				}
			};
			
			/// <summary>
			/// Same 16-byte layout as TaskTarget.SceneParam but a separate type, so a change to one
			/// does not reach the other.
			/// </summary>
			public class SceneParam
			{
				public int opType = 0;
				public int varType = 0;
				public int key = 0;
				public int num = 0;
				
				/// <summary>
				/// Four Int32 fields: operation type, variable type, key and amount.
				/// </summary>
				public void ReadData(BinaryReader br)
				{
					opType = br.ReadInt32();
					varType = br.ReadInt32();
					key = br.ReadInt32();
					num = br.ReadInt32();
				}
			};
			
			public class CardParam
			{
				public uint cardID = 0;

				public void ReadData(BinaryReader br)
				{
					cardID = br.ReadUInt32();
				}
			};
			
			public class LeagueMemberParam
			{
				public bool isLeagueMember = false;
				public int leagueCaste = 0;
				public bool checkLeagueOwnMap = false;
				
				/// <summary>
				/// 6 bytes: a flag byte, an Int32 rank value, then another flag byte.
				/// </summary>
				public void ReadData(BinaryReader br)
				{
					isLeagueMember = br.ReadByte() != 0;
					leagueCaste = br.ReadInt32();
					checkLeagueOwnMap = br.ReadByte() != 0;
				}
			};
			
			public class MoneyParam
			{
				public int money = 0;
				
				public void ReadData(BinaryReader br)
				{
					money = br.ReadInt32();
				}
			};
			
			public class CashParam
			{
				public int cash = 0;
				
				public void ReadData(BinaryReader br)
				{
					cash = br.ReadInt32();
				}
			};
			
			public class GenderParam
			{
				public byte gender = 0;
				
				public void ReadData(BinaryReader br)
				{
					gender = br.ReadByte();
				}
			};
			
			/// <summary>
			/// Reads one byte, while TaskTarget.BindParam, which shares the name, reads an Int32;
			/// the condition and target bind payloads are 1 and 4 bytes long.
			/// </summary>
			public class BindParam
			{
				public byte bindState = 0;
				
				public void ReadData(BinaryReader br)
				{
					bindState = br.ReadByte();
				}
			};
			
			public class VipParam
			{
				public uint vipLevel = 0;
				
				public void ReadData(BinaryReader br)
				{
					vipLevel = br.ReadUInt32();
				}
			};
			
			public class MarryParam
			{
				public int marryStatus = 0;
				
				public void ReadData(BinaryReader br)
				{
					marryStatus = br.ReadInt32();
				}
			};
			
			public class IntimacyParam
			{
				public int intimacyMin = 0;
				public int intimacyMax = 0;
				public void ReadData(BinaryReader br)
				{
					intimacyMin = br.ReadInt32();
					intimacyMax = br.ReadInt32();
				}
			};
			
			public class FactionParam
			{
				public int faction = 0;
				
				public void ReadData(BinaryReader br)
				{
					faction = br.ReadInt32();
				}
			};
			
			public class CreateTimeParam
			{
				public CreateTMType CreateType = CreateTMType.enumCreateRole;
				public int CreateDay = 0; // (-1, 2) 天
				public int EndDay = 0;
				
				/// <summary>
				/// 12 bytes: the CreateTMType as an Int32, then the start and end day values.
				/// </summary>
				public void ReadData(BinaryReader br)
				{
					CreateType = (CreateTMType)br.ReadInt32();
					CreateDay = br.ReadInt32();
					EndDay = br.ReadInt32();
				}
			};
			
			public class CashNumParam
			{
				public int originalCash = 0;
				public int currentCash = 0;
			
				/// <summary>
				/// 8 bytes: two Int32 cash values.
				/// </summary>
				public void ReadData(BinaryReader br)
				{
					originalCash = br.ReadInt32();
					currentCash = br.ReadInt32();
				}
			};
		};

		// 任务NPC配置
		public struct TaskUnitSummonInfo
		{
			public uint unitSummonPackID;
			public float range;
			public uint relatedTaskID;
			public MapPos pos;
			/// <summary>
			/// 28 bytes: pack ID, range, related task ID, then a 16-byte MapPos filled in place.
			/// </summary>
			public void ReadData(BinaryReader br)
			{
				unitSummonPackID	= br.ReadUInt32();
				range				= br.ReadSingle();
				relatedTaskID		= br.ReadUInt32();
				pos.ReadData(br);
			}
		};

		// 护送目标
		public struct TargetUnitProtectInfo
		{
			public bool summonNew;
			public MapPos summonPos;
			public float summonRange;
			public uint unitTemplID;
			public uint regionID;
			/// <summary>
			/// 29 bytes: a flag byte, a 16-byte MapPos, range, unit template ID and region ID.
			/// </summary>
			public void ReadData(BinaryReader br)
			{
				summonNew		= br.ReadByte() != 0;
				summonPos.ReadData(br);
				summonRange		= br.ReadSingle();
				unitTemplID		= br.ReadUInt32();
				regionID		= br.ReadUInt32();
			}
		};
		
		// 怪物控制
		public struct MonCtrlInfo
		{
			public uint monCtrlID;
			public float getProb;
			public bool openClose;
			/// <summary>
			/// 9 bytes: control ID, probability as a float and an open/close flag byte.
			/// </summary>
			public void ReadData(BinaryReader br)
			{
				monCtrlID	= br.ReadUInt32();
				getProb		= br.ReadSingle();
				openClose	= br.ReadByte() != 0;									
			}
		};
		
		// 地点
		public struct MapPos
		{
			public int mapID;
			public ZoneVert pos;
			public bool isValidMap;
			public bool isSkipPathFind;
			/// <summary>
			/// 16 bytes: map ID, then position. The two flags are derived, not read: mapID 12 marks
			/// a valid map, -1 marks a position that skips path finding, and 0 is neither.
			/// </summary>
			public void ReadData(BinaryReader br)
			{
				mapID			= br.ReadInt32();
				pos.ReadData(br);
				
				// Client Only 
				isValidMap		= mapID > 0 ? true : false;
				isSkipPathFind	= mapID == -1 ? true : false;
			}
		};

		// 地区
		public class MapZone
		{
			public int mapID;
			public ZoneVert pos;
			public float radius;
			public bool isValidMap;
			/// <summary>
			/// 20 bytes: map ID, position and radius. IsRegionTaskCanBeShown matches mapID against
			/// the current world's InstanceID and compares the player's distance to pos with
			/// radius.
			/// </summary>
			public void ReadData(BinaryReader br)
			{
				mapID			= br.ReadInt32();
				pos.ReadData(br);
				radius			= br.ReadSingle();
				isValidMap		= mapID > 0 ? true : false;
			}
		};
		
		// 目标
		public class TaskTarget
		{
			/// <summary>
			/// Chooses which single param field ReadData fills; the fields of every other method
			/// stay null or 0, so readers test the field they need.
			/// </summary>
			public EFinishMethod finishMethod;
			/// <summary>
			/// This target's share in GetCurrentScore, counted toward targetTotalScore.
			/// </summary>
			public uint score;
			public byte level;
			public uint weight;
			/// <summary>
			/// A repeatable target reports no progress counter in IsShowCurProgress, and
			/// GetCurrentScore multiplies its score by its stored count.
			/// </summary>
			public bool repeat;
			
			// Client Only
			public uint descriptID;
			public MapPos navPos;
			public float navRadius;
			public uint navConfigTID;
			public uint operationID;

			// 目标参数
			public TargetMonParam targetMonParam				= null;
			public TargetItemParam targetItemParam				= null;
			public TargetMineParam targetMineParam				= null;
			public ReachSiteParam reachSiteParam				= null;
			public ReachZoneParam reachZoneParam				= null;
			public UnitProtectParam unitProtectParam			= null;
			public WaitParam waitParam							= null;
			public TitleParam titleParam						= null;
			public FinishedTaskParam finishedTaskParam			= null;
			public FinishTaskParam finishTaskParam				= null;
			public KillPlayerParam killPlayerParam				= null;
			public BuffParam buffParam							= null;
			public PlayerLevelParam playerLevelParam			= null;
			public WipeOutParam wipeOurParam					= null;
			public ConsumeNormalCashParam consumeNormalCashParam 
																= null;
			public ConsumeBindCashParam consumeBindCashParam	= null;
			public TargetFightParam targetFightParam			= null;
			public TargetPremNeedMeetParam targetPremNeedMeetParam 
																= null;
			public TargetUIParam targetUIParam					= null;
			public SceneParam sceneParam						= null;
			public EquipmentParam equipmentParam				= null;
			public LearnSkillParam learnSkillParam				= null;
			public ActivateRuneParam activateRuneParam			= null;
			public ServantParam servantParam					= null;
			public ActivateServantParam activateServantParam	= null;
			public MountParam mountParam						= null;
			public MountLVParam mountLVParam					= null;
			public WingParam wingParam							= null;
			public WingLVParam wingLvParam						= null;
			public InstanceFinishParam instanceFinishParam		= null;
			public LoginTimeParam loginTimeParam				= null;
			public FriendParam friendParam						= null;
			public EnemyParam enemyParam						= null;
			public EnhanceTimeParam enhanceTimeParam			= null;
			public RefineParam refineParam						= null;
			public SkillTimeParam skillTimeParam				= null;
			public ServantStarLvUpParam servantStarParam		= null;
			public ServantLvUpParam servantLVParam				= null;
			public AchievementParam achievementParam			= null;
			public VIPParam vipParam							= null;
			public MidasParam midasParam						= null;
			public BindParam bindParam							= null;
			public LuckDrawParam luckDrawParam					= null;
			public ExchangeParam exchangeParam					= null;
			public ServantUnlockParam servantUnlockParam		= null;
			public EnhanceLevel enhanceLevelParam				= null;
			public GemLevel gemLevelParam						= null;
			public IntimacyParam intimacyParam					= null;
			public MountEquipParam mountEquipParam				= null;
			public LadderRankParam ladderRankParam				= null;
			public ShareCountParam shareCountParam				= null;
			public MinEnhanceLevelParam minEnhancelLevelParm	= null;
			public GemNumParam gemNumParam						= null;
			/// <summary>
			/// Charge, vital and flower targets keep their goal as a bare UInt32 instead of a param
			/// object; 0 means the target uses another method, and ToString prints them only when
			/// nonzero.
			/// </summary>
			public uint CumulativeCharge						= 0;	// 累计充值数
			public uint SingleCharge							= 0;	// 单笔充值数
			public uint ConsumeVital							= 0;	// 消耗活力
			public uint SendFlower								= 0;	// 赠送鲜花
			public EquipSoulInlayParam equipSoulParam			= null;	// 装备魂镶嵌
			public uint UnlockHorcruxID							= 0;	// 解锁命魂
			public uint AwarkLuckID								= 0;	// 外观装备觉醒
			// 客户端和服务器端都存在的目标完成后参数
			public List<TaskOperation> targetFinishOps			= new List<TaskOperation>();
			
			/// <summary>
			/// Builds a debug string of the finish method and its main numbers, such as 'enumTMItem
			/// ,1001, 5' for five of item 1001. It is declared without override, so it hides
			/// object.ToString and runs only when called through a TaskTarget-typed reference.
			/// </summary>
			public string ToString()
			{
				string s = finishMethod.ToString() + " ,";
				switch(finishMethod)
				{
				case EFinishMethod.enumTMMonster:
					if(targetMonParam != null)
						s += targetMonParam.targetMonNum;
					break;
				case EFinishMethod.enumTMItem:
					if(targetItemParam != null)
						s += targetItemParam.targetItemTID + ", " + targetItemParam.targetItemNum; 
					break;
				case EFinishMethod.enumTMMine:
					if(targetMineParam != null)
						s += targetMineParam.targetMineTID + ", " + targetMineParam.targetMineNum;
					break;
				case EFinishMethod.enumTMReachRegion:
					if(reachSiteParam != null)
						s += reachSiteParam.reachRegionID;
					break;
				case EFinishMethod.enumTMReachZone:
					if(reachZoneParam != null)
						s += reachZoneParam.zone.mapID + ", " + reachZoneParam.zone.pos.pos;
					break;
				case EFinishMethod.enumTMNPCReachSite:
					if(unitProtectParam != null)
						s += unitProtectParam.unitProtect;
					break;
				case EFinishMethod.enumTMWaitTime:
					if(waitParam != null)
						s += waitParam.waitTime;
					break;
				case EFinishMethod.enumTMTitle:
					if(titleParam != null)
						s += titleParam.titleID;
					break;
				case EFinishMethod.enumTMFinishedTask:
					if(finishedTaskParam != null)
						s += finishedTaskParam.finishedTaskID + ", " + finishedTaskParam.finishedTaskTimes;
					break;
				case EFinishMethod.enumTMFinishTask:
					if(finishTaskParam != null)
						s += finishTaskParam.finishTaskID +", " + finishTaskParam.finishTaskTimes;
					break;
				case EFinishMethod.enumTMKillPlayer:
					if(killPlayerParam != null)
						s += killPlayerParam.killPlayerRegionID + ", " + killPlayerParam.killPlayerTimes;
					break;
				case EFinishMethod.enumTMBuff:
					if(buffParam != null)
						s += buffParam.buffID;
					break;
				case EFinishMethod.enumTMPlayerLevel:
					if(playerLevelParam != null)
						s += playerLevelParam.playerLevel;
					break;
				case EFinishMethod.enumTMWipeOut:
					if(wipeOurParam != null)
						s += wipeOurParam.wipeOutNum;
					break;
				case EFinishMethod.enumTMConsumeNormalCash:
					if(consumeNormalCashParam != null)
						s += consumeNormalCashParam.consumeNormalCash;
					break;
				case EFinishMethod.enumTMConsumeBindCash:
					if(consumeBindCashParam != null)
						s += consumeBindCashParam.consumeBindCash;
					break;
				case EFinishMethod.enumTMFightValue:
					if(targetFightParam != null)
						s += targetFightParam.targetFightValue;
					break;
				case EFinishMethod.enumTMMeetPremiseOfTask:
					if(targetPremNeedMeetParam != null)
						s += targetPremNeedMeetParam.targetPremNeedMeet;
					break;
				case EFinishMethod.enumTMUI:
					if(targetUIParam != null)
						s += targetUIParam.targetUIID;
					break;
				case EFinishMethod.enumTMStageVar:
					if(sceneParam != null)
					{
					}
					break;
				case EFinishMethod.enumTMEquip:
					if(equipmentParam != null)
						s += equipmentParam.equipmentID;
					break;
				case EFinishMethod.enumTMLearnSkill:
					if(learnSkillParam != null)
						s += learnSkillParam.skillID;
					break;
				case EFinishMethod.enumTMActivateRuneTime:
					if(activateRuneParam != null)
						s += activateRuneParam.activateRuneTimes;
					break;
				case EFinishMethod.enumTMServant:
					if(servantParam != null)
						s += servantParam.servantNum;
					break;
				case EFinishMethod.enumTMActivateServant:
					if(activateServantParam != null)
						s += activateServantParam.activateServantNum;
					break;
				case EFinishMethod.enumTMMount:
					if(mountParam != null)
						s += mountParam.mountNum;
					break;
				case EFinishMethod.enumTMMountLevel:
					if(mountLVParam != null)
						s += mountLVParam.mountLV;
					break;
				case EFinishMethod.enumTMWing:
					if(wingParam != null)
						s += wingParam.wingNum; 
					break;
				case EFinishMethod.enumTMWingLevel:
					if(wingLvParam != null)
						s += wingLvParam.wingLV;
					break;
				case EFinishMethod.enumTMInstanceTime:
					if(instanceFinishParam != null)
					{
						// Each instance ID is followed by a comma, so three IDs end with a
						// trailing comma.
						for(int i = 0; i < instanceFinishParam.instanceIDs.Length; ++i)
						{
							s += instanceFinishParam.instanceIDs[i] + ",";
						}
					}
					break;
				case EFinishMethod.enumTMLoginTime:
					if(loginTimeParam != null)
						s += loginTimeParam.loginTimes;
					break;
				case EFinishMethod.enumTMFriend:
					if(friendParam != null)
						s += friendParam.friendNum;
					break;
				case EFinishMethod.enumTMEnemy:
					if(enemyParam != null)
						s += enemyParam.enemyParam;
					break;
				case EFinishMethod.enumTMEnhanceEquip:
					if(enhanceTimeParam != null)
						s += enhanceTimeParam.enhanceTimes;
					break;
				case EFinishMethod.enumTMRefineEquip:
					if(refineParam != null)
						s += refineParam.refineTimes;
					break;
				case EFinishMethod.enumTMLearnSkillTime:
					if(skillTimeParam != null)
						s += skillTimeParam.learnSkillTimes;
					break;
				case EFinishMethod.enumTMServantStarLevelUp:
					if(servantStarParam != null)
						s += servantStarParam.servvantStarLvUpTimes;
					break;
				case EFinishMethod.enumTMServantLevelUp:
					if(servantLVParam != null)
						s += servantLVParam.servantLvUpTimes;
					break;
				case EFinishMethod.enumTMAchievementPoint:
					if(achievementParam != null)
						s += achievementParam.achievementPoint;
					break;
				case EFinishMethod.enumTMVIPLevel:
					if(vipParam != null)
						s += vipParam.vipLevel;
					break;
				case EFinishMethod.enumTMMidas:
					if(midasParam != null)
						s += midasParam.midasTimes;
					break;
				case EFinishMethod.enumTMLeague:
					// League targets have no param, so the method name is appended a second time.
					s += EFinishMethod.enumTMLeague;
					break;
				case EFinishMethod.enumTMBindState:
					if(bindParam != null)
						s += bindParam.bindState;
					break;
				case EFinishMethod.enumTMLuckDraw:
					if(luckDrawParam != null)
						s += luckDrawParam.luckDrawType;
					break;
				case EFinishMethod.enumTMExchange:
					if(exchangeParam != null)
						s += exchangeParam.exchangeTID;
					break;
				case EFinishMethod.enumTMServantUnlockLucky:
					if(servantUnlockParam != null)
						s += servantUnlockParam.servantUnlockTid;
					break;
				case EFinishMethod.enumTMEnhanceLevel:
					if(enhanceLevelParam != null)
						s += enhanceLevelParam.enhanceLevel;
					break;
				case EFinishMethod.enumTMGemLevel:
					if(gemLevelParam != null)
						s += gemLevelParam.gemLevel;
					break;
				case EFinishMethod.enumTMIntimacy:
					if(intimacyParam != null)
						s += intimacyParam.intimacy;
					break;
				case EFinishMethod.enumTMMountEquip:
					if(mountEquipParam != null)
						s += mountEquipParam.mountEquipNum;
					break;
				case EFinishMethod.enumTMMLadderRanking:
					if(ladderRankParam != null)
						s += ladderRankParam.rank;
					break;
				case EFinishMethod.enumTMShareCount:
					if(shareCountParam != null)
						s += shareCountParam.shareCount;
					break;
				case EFinishMethod.enumTMMinEnhanceLevel:
					if(enhanceLevelParam != null)
						s += enhanceLevelParam.enhanceLevel;
					break;
				case EFinishMethod.enumTMGemNum:
					if(gemNumParam != null)
						s += gemNumParam.num;
					break;
				case EFinishMethod.enumTMAccCharge:
					if(CumulativeCharge > 0)
						s += CumulativeCharge;
					break;
				case EFinishMethod.enumTMSingleCharge:
					if(SingleCharge > 0)
						s += SingleCharge;
					break;
				case EFinishMethod.enumTMConsumeVital:
					if(ConsumeVital > 0)
						s += ConsumeVital;
					break;
				case EFinishMethod.enumTMSendFlowers:
					if(SendFlower > 0)
						s += SendFlower;
					break;
				}
				return s;			
			}
			
			/// <summary>
			/// Tells whether the target shows a counted progress figure and, if so, writes the goal
			/// into requiredNum, which ActiveTask.GetTargetProgressDes prints as
			/// 'current/required'. Repeatable targets, methods not listed below and targets whose
			/// param is missing return false and leave requiredNum unchanged.
			/// </summary>
			public bool IsShowCurProgress(ref uint requiredNum)
			{
				if(repeat)
					return false;
				switch(finishMethod)
				{
				case EFinishMethod.enumTMMonster:
					if(targetMonParam != null)
					{
						requiredNum = targetMonParam.targetMonNum;
						return true;
					}
					break;
				case EFinishMethod.enumTMItem:
					if(targetItemParam != null)
					{
						requiredNum = targetItemParam.targetItemNum;
						return true;
					}
					break;
				case EFinishMethod.enumTMMine:
					if(targetMineParam != null)
					{
						requiredNum = targetMineParam.targetMineNum;
						return true;
					}
					break;
				case EFinishMethod.enumTMFinishTask:
					if(finishTaskParam != null)
					{
						requiredNum = finishTaskParam.finishTaskTimes;
						return true;
					}
					break;
				case EFinishMethod.enumTMKillPlayer:
					if(killPlayerParam != null)
					{
						requiredNum = killPlayerParam.killPlayerTimes;
						return true;
					}
					break;
				case EFinishMethod.enumTMWipeOut:
					if(wipeOurParam != null)
					{
						requiredNum = wipeOurParam.wipeOutNum;
						return true;
					}
					break;
				case EFinishMethod.enumTMEnhanceEquip:
					if(enhanceTimeParam != null)
					{
						requiredNum = enhanceTimeParam.enhanceTimes;
						return true;
					}
					break;
				case EFinishMethod.enumTMLearnSkillTime:
					if(skillTimeParam != null)
					{
						requiredNum = skillTimeParam.learnSkillTimes;
						return true;
					}
					break;
				case EFinishMethod.enumTMServantLevelUp:
					if(servantLVParam != null)
					{
						requiredNum = servantLVParam.servantLvUpTimes;
						return true;
					}
					break;
				case EFinishMethod.enumTMFightValue:
					if(targetFightParam != null)
					{
						requiredNum = targetFightParam.targetFightValue;
						return true;
					}
					break;
				case EFinishMethod.enumTMAchievementPoint:
					if(achievementParam != null)
					{
						requiredNum = achievementParam.achievementPoint;
						return true;
					}
					break;
				case EFinishMethod.enumTMInstanceTime:
					if(instanceFinishParam != null)
					{
						// For instance targets the goal shown is instanceTimes, not
						// instanceMaxTimes.
						requiredNum = instanceFinishParam.instanceTimes;
						return true;
					}
					break;
				}
				return false;
			}
			
			/// <summary>
			/// Reads the 46-byte common header (method, score, level, weight, repeat flag,
			/// description ID, 16-byte nav position, nav radius, nav config ID and operation ID),
			/// then the payload for finishMethod, then an Int32 count of finish operations and
			/// those operations.
			/// </summary>
			public void ReadData(BinaryReader br)
			{
				finishMethod	= (EFinishMethod)br.ReadInt32();
				score			= br.ReadUInt32();
				level			= br.ReadByte();
				weight			= br.ReadUInt32();
				repeat			= br.ReadByte() != 0;
				descriptID		= br.ReadUInt32();
				navPos.ReadData(br);
				navRadius		= br.ReadSingle();	
				navConfigTID	= br.ReadUInt32();
				operationID		= br.ReadUInt32();
				// Methods with no case, such as enumTMLeague and enumTMRename, consume no payload,
				// so the stream must hold nothing between the header and the finish operation
				// count for them.
				switch(finishMethod)
				{
				case EFinishMethod.enumTMMonster:
					targetMonParam = new TargetMonParam();
					targetMonParam.ReadData(br);
					break;
				case EFinishMethod.enumTMItem:
					targetItemParam = new TargetItemParam();
					targetItemParam.ReadData(br);
					break;
				case EFinishMethod.enumTMMine:
					targetMineParam = new TargetMineParam();
					targetMineParam.ReadData(br);
					break;
				case EFinishMethod.enumTMReachRegion:
					reachSiteParam = new ReachSiteParam();
					reachSiteParam.ReadData(br);
					break;
				case EFinishMethod.enumTMReachZone:
					reachZoneParam = new ReachZoneParam();
					reachZoneParam.ReadData(br);
					break;
				case EFinishMethod.enumTMNPCReachSite:
					unitProtectParam = new UnitProtectParam();
					unitProtectParam.ReadData(br);
					break;
				case EFinishMethod.enumTMWaitTime:
					waitParam = new WaitParam();
					waitParam.ReadData(br);
					break;
				case EFinishMethod.enumTMTitle:
					titleParam = new TitleParam();
					titleParam.ReadData(br);
					break;
				case EFinishMethod.enumTMFinishedTask:
					finishedTaskParam = new FinishedTaskParam();
					finishedTaskParam.ReadData(br);
					break;
				case EFinishMethod.enumTMFinishTask:
					finishTaskParam = new FinishTaskParam();
					finishTaskParam.ReadData(br);
					break;
				case EFinishMethod.enumTMKillPlayer:
					killPlayerParam = new KillPlayerParam();
					killPlayerParam.ReadData(br);
					break;
				case EFinishMethod.enumTMBuff:
					buffParam = new BuffParam();
					buffParam.ReadData(br);
					break;
				case EFinishMethod.enumTMPlayerLevel:
					playerLevelParam = new PlayerLevelParam();
					playerLevelParam.ReadData(br);
					break;
				case EFinishMethod.enumTMWipeOut:
					wipeOurParam = new WipeOutParam();
					wipeOurParam.ReadData(br);
					break;
				case EFinishMethod.enumTMConsumeNormalCash:
					consumeNormalCashParam = new ConsumeNormalCashParam();
					consumeNormalCashParam.ReadData(br);
					break;
				case EFinishMethod.enumTMConsumeBindCash:
					consumeBindCashParam = new ConsumeBindCashParam();
					consumeBindCashParam.ReadData(br);
					break;
				case EFinishMethod.enumTMFightValue:
					targetFightParam = new TargetFightParam();
					targetFightParam.ReadData(br);
					break;
				case EFinishMethod.enumTMMeetPremiseOfTask:
					targetPremNeedMeetParam = new TargetPremNeedMeetParam();
					targetPremNeedMeetParam.ReadData(br);
					break;
				case EFinishMethod.enumTMUI:
					targetUIParam = new TargetUIParam();
					targetUIParam.ReadData(br);
					break;
				case EFinishMethod.enumTMStageVar:
					sceneParam = new SceneParam();
					sceneParam.ReadData(br);
					break;
				case EFinishMethod.enumTMEquip:
					equipmentParam = new EquipmentParam();
					equipmentParam.ReadData(br);
					break;
				case EFinishMethod.enumTMLearnSkill:
					learnSkillParam = new LearnSkillParam();
					learnSkillParam.ReadData(br);
					break;
				case EFinishMethod.enumTMActivateRuneTime:
					activateRuneParam = new ActivateRuneParam();
					activateRuneParam.ReadData(br);
					break;
				case EFinishMethod.enumTMServant:
					servantParam = new ServantParam();
					servantParam.ReadData(br);
					break;
				case EFinishMethod.enumTMActivateServant:
					activateServantParam = new ActivateServantParam();
					activateServantParam.ReadData(br);
					break;
				case EFinishMethod.enumTMMount:
					mountParam = new MountParam();
					mountParam.ReadData(br);
					break;
				case EFinishMethod.enumTMMountLevel:
					mountLVParam = new MountLVParam();
					mountLVParam.ReadData(br);
					break;
				case EFinishMethod.enumTMWing:
					wingParam = new WingParam();
					wingParam.ReadData(br);
					break;
				case EFinishMethod.enumTMWingLevel:
					wingLvParam = new WingLVParam();
					wingLvParam.ReadData(br);
					break;
				case EFinishMethod.enumTMInstanceTime:
					instanceFinishParam = new InstanceFinishParam();
					instanceFinishParam.ReadData(br);
					break;
				case EFinishMethod.enumTMLoginTime:
					loginTimeParam = new LoginTimeParam();
					loginTimeParam.ReadData(br);
					break;
				case EFinishMethod.enumTMFriend:
					friendParam = new FriendParam();
					friendParam.ReadData(br);
					break;
				case EFinishMethod.enumTMEnemy:
					enemyParam = new EnemyParam();
					enemyParam.ReadData(br);
					break;
				case EFinishMethod.enumTMEnhanceEquip:
					enhanceTimeParam = new EnhanceTimeParam();
					enhanceTimeParam.ReadData(br);
					break;
				case EFinishMethod.enumTMRefineEquip:
					refineParam = new RefineParam();
					refineParam.ReadData(br);
					break;
				case EFinishMethod.enumTMLearnSkillTime:
					skillTimeParam = new SkillTimeParam();
					skillTimeParam.ReadData(br);
					break;
				case EFinishMethod.enumTMServantStarLevelUp:
					servantStarParam = new ServantStarLvUpParam();
					servantStarParam.ReadData(br);
					break;
				case EFinishMethod.enumTMServantLevelUp:
					servantLVParam = new ServantLvUpParam();
					servantLVParam.ReadData(br);
					break;
				case EFinishMethod.enumTMAchievementPoint:
					achievementParam = new AchievementParam();
					achievementParam.ReadData(br);
					break;
				case EFinishMethod.enumTMVIPLevel:
					vipParam = new VIPParam();
					vipParam.ReadData(br);
					break;
				case EFinishMethod.enumTMMidas:
					midasParam = new MidasParam();
					midasParam.ReadData(br);
					break;
				case EFinishMethod.enumTMBindState:
					bindParam = new BindParam();
					bindParam.ReadData(br);
					break;
				case EFinishMethod.enumTMLuckDraw:
					luckDrawParam = new LuckDrawParam();
					luckDrawParam.ReadData(br);
					break;
				case EFinishMethod.enumTMExchange:
					exchangeParam = new ExchangeParam();
					exchangeParam.ReadData(br);
					break;
				case EFinishMethod.enumTMServantUnlockLucky:
					servantUnlockParam = new ServantUnlockParam();
					servantUnlockParam.ReadData(br);
					break;
				case EFinishMethod.enumTMEnhanceLevel:
					enhanceLevelParam = new EnhanceLevel();
					enhanceLevelParam.ReadData(br);
					break;
				case EFinishMethod.enumTMGemLevel:
					gemLevelParam = new GemLevel();
					gemLevelParam.ReadData(br);
					break;
				case EFinishMethod.enumTMIntimacy:
					intimacyParam = new IntimacyParam();
					intimacyParam.ReadData(br);
					break;
				case EFinishMethod.enumTMMountEquip:
					mountEquipParam = new MountEquipParam();
					mountEquipParam.ReadData(br);
					break;
				case EFinishMethod.enumTMMLadderRanking:
					ladderRankParam = new LadderRankParam();
					ladderRankParam.ReadData(br);
					break;
				case EFinishMethod.enumTMShareCount:
					shareCountParam = new ShareCountParam();
					shareCountParam.ReadData(br);
					break;
				case EFinishMethod.enumTMMinEnhanceLevel:
					minEnhancelLevelParm = new MinEnhanceLevelParam();
					minEnhancelLevelParm.ReadData(br);
					break;
				case EFinishMethod.enumTMGemNum:
					gemNumParam = new GemNumParam();
					gemNumParam.ReadData(br);
					break;
				// These methods store their goal as one UInt32 read straight into a field rather
				// than a param class.
				case EFinishMethod.enumTMAccCharge:
					CumulativeCharge = br.ReadUInt32();
					break;
				case EFinishMethod.enumTMSingleCharge:
					SingleCharge = br.ReadUInt32();
					break;
				case EFinishMethod.enumTMConsumeVital:
					ConsumeVital = br.ReadUInt32();
					break;
				case EFinishMethod.enumTMSendFlowers:
					SendFlower = br.ReadUInt32();
					break;
				case EFinishMethod.enumTMInlayEquipSoul:
					equipSoulParam = new EquipSoulInlayParam();
					equipSoulParam.ReadData(br);
					break;
				case EFinishMethod.enumTMUnlockHorcrux:
					UnlockHorcruxID = br.ReadUInt32();
					break;
				case EFinishMethod.enumTMAwakeLucky:
					AwarkLuckID = br.ReadUInt32();
					break;
				}
				// Target finish operations are appended here; the award getters in UETask and
				// ActiveTask.HandleSubTargetCompleteOperation both read them.
				int targetFinishOpNum = br.ReadInt32();
				for(int j = 0; j < targetFinishOpNum; ++j)
				{
					TaskOperation op = new TaskOperation();
					op.ReadData(br);
					targetFinishOps.Add(op);
				}
			}
			/// <summary>
			/// Monster goal: an Int32 count of accepted monster template IDs and the IDs, then
			/// needed kills, maximum, level check mode and a shared-kill flag byte.
			/// </summary>
			public class TargetMonParam
			{
				public uint[] targetMonTIDs		= null;
				public uint targetMonNum		= 0;
				public uint targetMonMax		= 0;
				public uint lvlCheckMode		= 0;
				public bool shareKill			= false;
				
				/// <summary>
				/// Linear scan over the accepted IDs; a null array, as before ReadData, gives
				/// false.
				/// </summary>
				public bool IsTaskMonster(uint monTID)
				{	// 通过目标怪物ID 判断此怪是否是任务怪物
					if(targetMonTIDs == null)
					{
						return false;
					}
					for(uint i = 0; i < targetMonTIDs.Length; ++i)
					{
						if(targetMonTIDs[i] == monTID)
						{
							return true;
						}
					}
					return false;
				}
				
				public void ReadData(BinaryReader br)
				{
					int count = br.ReadInt32();
					targetMonTIDs	= new uint[count];
					for(uint i=0; i < targetMonTIDs.Length; ++i)
					{
						targetMonTIDs[i] = br.ReadUInt32();
					}
					targetMonNum	= br.ReadUInt32();
					targetMonMax	= br.ReadUInt32();
					lvlCheckMode	= br.ReadUInt32();
					shareKill		= br.ReadByte() != 0;
				}
			};
			public class TargetItemParam
			{
				public uint targetItemTID = 0;
				public uint targetItemNum = 0;
				public uint targetItemMax = 0;
				
				/// <summary>
				/// 12 bytes: item template ID, needed count and maximum.
				/// </summary>
				public void ReadData(BinaryReader br)
				{
					targetItemTID	= br.ReadUInt32();
					targetItemNum	= br.ReadUInt32();
					targetItemMax	= br.ReadUInt32(); 
				}
			};
			
			public class TargetMineParam
			{
				public uint targetMineTID = 0;
				public uint targetMineNum = 0;
				public uint targetMineMax = 0;
				public bool shareKill = false;
				
				/// <summary>
				/// 13 bytes: mine template ID, needed count, maximum and a shared-kill flag byte.
				/// </summary>
				public void ReadData(BinaryReader br)
				{
					targetMineTID	= br.ReadUInt32();
					targetMineNum	= br.ReadUInt32();
					targetMineMax	= br.ReadUInt32();
					shareKill		= br.ReadByte() != 0;
				}
			};
			
			public class ReachSiteParam
			{
				public uint reachRegionID = 0;
				
				public void ReadData(BinaryReader br)
				{
					reachRegionID	= br.ReadUInt32();
				}
			};
			
			public class ReachZoneParam
			{
				public MapZone zone = null;
				
				public void ReadData(BinaryReader br)
				{
					zone = new MapZone();
					zone.ReadData(br);
				}
			};
			
			/// <summary>
			/// unitProtect is a struct field, so unitProtect.ReadData fills it in place; the two
			/// distances follow it.
			/// </summary>
			public class UnitProtectParam
			{
				public TargetUnitProtectInfo unitProtect = new TargetUnitProtectInfo();
				public float unitProtectWarningDist	= 0.0f;
				public float unitProtectFailDist	= 0.0f;
				
				public void ReadData(BinaryReader br)
				{
					unitProtect.ReadData(br);
					unitProtectWarningDist	= br.ReadSingle();
					unitProtectFailDist		= br.ReadSingle();
				}
			};
			
			public class WaitParam
			{
				public uint waitTime = 0;
				
				public void ReadData(BinaryReader br)
				{
					waitTime		= br.ReadUInt32();
				}
			};
			
			public class TitleParam
			{
				public uint titleID = 0;
				
				public void ReadData(BinaryReader br)
				{
					titleID			= br.ReadUInt32();
				}
			};
			
			public class FinishedTaskParam
			{
				public uint finishedTaskID = 0;
				public uint finishedTaskTimes = 0;
				
				public void ReadData(BinaryReader br)
				{
					finishedTaskID	= br.ReadUInt32();
					finishedTaskTimes	= br.ReadUInt32();
				}
			};
			public class FinishTaskParam
			{
				public uint finishTaskID = 0;
				public uint finishTaskTimes = 0;
				public uint finishTaskMaxTimes = 0;
				
				/// <summary>
				/// 12 bytes: task ID, needed times and maximum times.
				/// </summary>
				public void ReadData(BinaryReader br)
				{
					finishTaskID	= br.ReadUInt32();
					finishTaskTimes	= br.ReadUInt32();
					finishTaskMaxTimes = br.ReadUInt32();
				}
			};
			public class KillPlayerParam
			{
				public uint killPlayerRegionID	= 0;
				public uint killPlayerTimes		= 0;
				public uint killPlayerType		= 0; // enumKillPlayerType
				
				/// <summary>
				/// 12 bytes: region ID, needed kills and kill type.
				/// </summary>
				public void ReadData(BinaryReader br)
				{
					killPlayerRegionID	= br.ReadUInt32();
					killPlayerTimes		= br.ReadUInt32();
					killPlayerType		= br.ReadUInt32();
				}
			};
			public class BuffParam
			{
				public uint buffID		= 0;
				public uint minBuffStack= 0;
				
				public void ReadData(BinaryReader br)
				{
					buffID			= br.ReadUInt32();
					minBuffStack	= br.ReadUInt32();
				}
			};
			
			public class PlayerLevelParam
			{
				public uint playerLevel		= 0;
				
				public void ReadData(BinaryReader br)
				{
					playerLevel		= br.ReadUInt32();
				}
			};
			
			public class WipeOutParam
			{
				public uint wipeOutNum		= 0;
				
				public void ReadData(BinaryReader br)
				{
					wipeOutNum		= br.ReadUInt32();
				}
			};
			
			public class ConsumeNormalCashParam
			{
				public uint consumeNormalCash	= 0;
				
				public void ReadData(BinaryReader br)
				{
					consumeNormalCash	= br.ReadUInt32();
				}
			};
			
			public class ConsumeBindCashParam
			{
				public uint consumeBindCash = 0;
				
				public void ReadData(BinaryReader br)
				{
					consumeBindCash	= br.ReadUInt32();
				}
			};
			
			public class TargetFightParam
			{
				public uint targetFightValue = 0;
				
				public void ReadData(BinaryReader br)
				{
					targetFightValue	= br.ReadUInt32();
				}
			};
			
			public class TargetPremNeedMeetParam
			{
				public uint targetPremNeedMeet	= 0;
				
				public void ReadData(BinaryReader br)
				{
					targetPremNeedMeet	= br.ReadUInt32();
				}
			};
			
			public class TargetUIParam
			{
				public uint targetUIID		= 0;
				
				public void ReadData(BinaryReader br)
				{
					targetUIID		= br.ReadUInt32();
				}
			};
			
			public class SceneParam
			{
				public int opType = 0;	/* 0: 变量, 1: BitSet */
				public int varType = 0; /* 0: 加法, 1: 逻辑或 */
				public int key = 0;
				public int num = 0;
				public void ReadData(BinaryReader br)
				{
					opType = br.ReadInt32();
					varType = br.ReadInt32();
					key = br.ReadInt32();
					num = br.ReadInt32();
				}
			};

			public class EquipmentParam
			{
				public uint equipmentID = 0;
				
				public void ReadData(BinaryReader br)
				{
					equipmentID	= br.ReadUInt32();
				}
			};
			
			public class LearnSkillParam
			{
				public uint skillID = 0;
				public uint skillLV = 0;
				public void ReadData(BinaryReader br)
				{
					skillID = br.ReadUInt32();
					skillLV = br.ReadUInt32();
				}
			};
			
			public class ActivateRuneParam
			{
				public uint activateRuneTimes	= 0;
				
				public void ReadData(BinaryReader br)
				{
					activateRuneTimes	= br.ReadUInt32();
				}
			};
			
			public class ServantParam
			{
				public uint servantLV = 0;
				public uint servantStar = 0;
				public uint servantNum = 0;
				/// <summary>
				/// 12 bytes: servant level, star and count.
				/// </summary>
				public void ReadData(BinaryReader br)
				{
					servantLV = br.ReadUInt32();
					servantStar = br.ReadUInt32();
					servantNum = br.ReadUInt32();
				}
			};
			
			public class ActivateServantParam
			{
				public uint activateServantNum	= 0;
				
				public void ReadData(BinaryReader br)
				{
					activateServantNum	= br.ReadUInt32();
				}
			};
			
			public class MountParam
			{
				public uint mountNum		= 0;
				
				public void ReadData(BinaryReader br)
				{
					mountNum		= br.ReadUInt32();
				}
			};
			
			public class MountLVParam
			{
				public uint mountLV			= 0;
				
				public void ReadData(BinaryReader br)
				{
					mountLV		= br.ReadUInt32();
				}
			};
			
			public class WingParam
			{
				public uint wingNum		= 0;
				
				public void ReadData(BinaryReader br)
				{
					wingNum		= br.ReadUInt32();
				}
			};

			public class WingLVParam
			{
				public uint wingLV = 0;
				
				public void ReadData(BinaryReader br)
				{
					wingLV = br.ReadUInt32();
				}
			};
			
			/// <summary>
			/// Instance goal: a wipe-out flag byte, an Int32, a UInt32-counted list of instance
			/// IDs, then star, times and maximum times. ToString lists instanceIDs and
			/// IsShowCurProgress uses instanceTimes.
			/// </summary>
			public class InstanceFinishParam
			{
				public bool wipeout				= false;
				public int random				= 0;
				public uint instanceIDNum		= 0;
				public uint[] instanceIDs		= null;
				public uint instanceStar		= 0;
				public uint instanceTimes		= 0;
				public uint instanceMaxTimes	= 0;
				
				public void ReadData(BinaryReader br)
				{
					wipeout			= br.ReadByte() != 0;
					random			= br.ReadInt32();
					instanceIDNum	= br.ReadUInt32();
					instanceIDs		= new uint[instanceIDNum];
					for(uint i = 0; i < instanceIDNum; ++i)
					{
						instanceIDs[i] = br.ReadUInt32();
					}
					instanceStar	= br.ReadUInt32();
					instanceTimes	= br.ReadUInt32();
					instanceMaxTimes= br.ReadUInt32();
				}
			};
			
			public class LoginTimeParam
			{
				public uint loginTimes = 0;
				
				public void ReadData(BinaryReader br)
				{
					loginTimes	= br.ReadUInt32();
				}
			};
			
			public class FriendParam
			{
				public uint friendNum = 0;
				
				public void ReadData(BinaryReader br)
				{
					friendNum	= br.ReadUInt32();
				}
			};
			
			public class EnemyParam
			{
				public uint enemyParam = 0;
				
				public void ReadData(BinaryReader br)
				{
					enemyParam	= br.ReadUInt32();
				}
			};
			
			public class EnhanceTimeParam
			{
				public uint enhanceTimes = 0;
				public uint enchanceMaxTimes = 0;
				
				public void ReadData(BinaryReader br)
				{
					enhanceTimes	= br.ReadUInt32();
					enchanceMaxTimes = br.ReadUInt32();
				}
			};

			public class RefineParam
			{
				public uint refineTimes		= 0;
				public uint refineMaxTimes		= 0;
				public void ReadData(BinaryReader br)
				{
					refineTimes		= br.ReadUInt32();
					refineMaxTimes	= br.ReadUInt32();
				}
			};
			
			public class SkillTimeParam
			{
				public uint	learnSkillTimes	= 0;
				public uint learnSkillMaxTimes	= 0;
				public void ReadData(BinaryReader br)
				{
					learnSkillTimes	= br.ReadUInt32();
					learnSkillMaxTimes = br.ReadUInt32();
				}
			};
			
			public class ServantStarLvUpParam
			{
				public uint servvantStarLvUpTimes	= 0;
				public uint servantStarLvUpMaxTimes = 0;
				public void ReadData(BinaryReader br)
				{
					servvantStarLvUpTimes	= br.ReadUInt32();
					servantStarLvUpMaxTimes	= br.ReadUInt32();
				}
			};
			
			public class ServantLvUpParam
			{
				public uint servantLvUpTimes		= 0;
				public uint servantLvUpMaxTimes		= 0;
				public void ReadData(BinaryReader br)
				{
					servantLvUpTimes	= br.ReadUInt32();
					servantLvUpMaxTimes	= br.ReadUInt32();
				}
			};
			
			public class AchievementParam
			{
				public uint achievementPoint		= 0;
				public void ReadData(BinaryReader br)
				{
					achievementPoint	= br.ReadUInt32();
				}
			};
			
			public class VIPParam
			{
				public uint vipLevel	= 0;
				public void ReadData(BinaryReader br)
				{
					vipLevel	= br.ReadUInt32();
				}
			};
			
			public class MidasParam
			{
				public uint midasTimes		= 0;
				public uint midasMaxTimes	= 0;
				public void ReadData(BinaryReader br)
				{
					midasTimes	= br.ReadUInt32();
					midasMaxTimes = br.ReadUInt32();
				}
			};
			
			/// <summary>
			/// Reads an Int32, unlike the one-byte TaskCond.BindParam.
			/// </summary>
			public class BindParam
			{
				public int bindState	= 0;
				public void ReadData(BinaryReader br)
				{
					bindState	= br.ReadInt32();
				}
			};
			
			public class LuckDrawParam
			{
				public int luckDrawType		= 0;
				public uint luckDrawTimes	= 0;
				public uint luckDrawMaxTimes	= 0;
				/// <summary>
				/// 12 bytes: draw type as Int32, then times and maximum times.
				/// </summary>
				public void ReadData(BinaryReader br)
				{
					luckDrawType	= br.ReadInt32();
					luckDrawTimes	= br.ReadUInt32();
					luckDrawMaxTimes = br.ReadUInt32();
				}
			};
			
			public class ExchangeParam
			{
				public uint exchangeTID		= 0;
				public uint exchangeTimes	= 0;
				public uint exchangeMaxTimes= 0;
				/// <summary>
				/// 12 bytes: exchange template ID, times and maximum times.
				/// </summary>
				public void ReadData(BinaryReader br)
				{
					exchangeTID		= br.ReadUInt32();
					exchangeTimes	= br.ReadUInt32();
					exchangeMaxTimes = br.ReadUInt32();
				}
			};
			
			public class ServantUnlockParam
			{
				public uint servantUnlockTid		= 0;
				public void ReadData(BinaryReader br)
				{
					servantUnlockTid	= br.ReadUInt32();
				}
			};

			public class EnhanceLevel
			{
				public uint enhanceLevel = 0;
				
				public void ReadData(BinaryReader br)
				{
					enhanceLevel = br.ReadUInt32();
				}
			};

			public class GemLevel
			{
				public uint gemLevel = 0;
				
				public void ReadData(BinaryReader br)
				{
					gemLevel = br.ReadUInt32();
				}
			};

			public class IntimacyParam
			{
				public int intimacy = 0;
				
				public void ReadData(BinaryReader br)
				{
					intimacy = br.ReadInt32();
				}
			};

			public class MountEquipParam
			{
				public uint mountEquipQuality = 0;
				public uint mountEquipNum = 0;
				
				public void ReadData(BinaryReader br)
				{
					mountEquipQuality = br.ReadUInt32();
					mountEquipNum = br.ReadUInt32();
				}
			};

			public class LadderRankParam
			{
				public int rank = 0;
				
				public void ReadData(BinaryReader br)
				{
					rank = br.ReadInt32();
				}
			};

			public class ShareCountParam
			{
				public int shareCount = 0;
				
				public void ReadData(BinaryReader br)
				{
					shareCount = br.ReadInt32();
				}
			};

			public class MinEnhanceLevelParam
			{
				public int lv = 0;
				
				public void ReadData(BinaryReader br)
				{
					lv = br.ReadInt32();
				}
			};
			
			public class GemNumParam
			{
				public int lv = 0;
				public int num = 0;
				
				public void ReadData(BinaryReader br)
				{
					lv = br.ReadInt32();
					num = br.ReadInt32();
				}
			};
			
			public class EquipSoulInlayParam
			{
				public uint equipsoulLevel = 0;	// 魂石等级
				public uint equipsoulStar = 0;	// 魂石星级
				public uint equipsoulCount = 0;	// 魂石镶嵌数量
				
				/// <summary>
				/// 12 bytes: soul stone level, star and inlay count.
				/// </summary>
				public void ReadData(BinaryReader br)
				{
					equipsoulLevel = br.ReadUInt32();
					equipsoulStar = br.ReadUInt32();
					equipsoulCount = br.ReadUInt32();
				}
			};
		};
		  
		// 奖励道具
		public struct AwardItemInfo{
			public uint itemTemplID;
			public uint itemNum;
			public bool bind;
			
			public bool timeTable;
			public SByte dayOfWeek;
			public SByte hour;
			public SByte minute;
			
			public uint lvMin;
			public uint lvMax;
			public uint prof;
			
			public float prob;
			
			/// <summary>
			/// 29 bytes: template ID, count, bind flag, time-table flag, three signed bytes for
			/// weekday, hour and minute, level bounds, profession and a float probability.
			/// GetFirstItemAwardID and GetItemAwards filter rows on prof (0 for any), lvMin and
			/// lvMax (0 for no upper bound).
			/// </summary>
			public void ReadData(BinaryReader br)
			{
				itemTemplID	= br.ReadUInt32();
				itemNum		= br.ReadUInt32();
				bind		= br.ReadByte() != 0;
				timeTable	= br.ReadByte() != 0;
				dayOfWeek	= br.ReadSByte();
				hour		= br.ReadSByte();
				minute		= br.ReadSByte();
				lvMin		= br.ReadUInt32();
				lvMax		= br.ReadUInt32();
				prof		= br.ReadUInt32();
				prob		= br.ReadSingle();
			}
		};


		// 操作
		public class TaskOperation
		{
			/// <summary>
			/// Selects which single param field ReadData fills for this operation; every other
			/// param field stays null.
			/// </summary>
			public ETaskOperation taskOpertaion;
			public EXPParam expParam					= null;
			public MoneyParam moneyParam				= null;
			public BindCashParam bindCashParam			= null;
			public ItemParam itemParam					= null;
			public PKParam pkParam						= null;
			public RepuParam repuParam					= null;
			public VitalParam vitalParam				= null;
			public AchievementParam achievementParam	= null;
			public TitleParam titleParam				= null;
			public BuffParam buffParam					= null;
			public SkillParam skillParam				= null;
			public BattleFieldParam battleFieldParam	= null;
			public DoubleExpParam doubleExpParam		= null;
			public MonCtrlParam monCtrlParam			= null;
			public SummonParam summonParam				= null;
			public MineSummonParam mineSummonParam		= null;
			public CameraParam cameraParam				= null;
			public TransParam transParam				= null;
			public TransBackParam transBackParam		= null;
			public ForceMoveParam forceMoveParam		= null;
			public MsgParam msgParam					= null;
			public NewTaskParam newTaskParam			= null;
			public TerminaterMaskParam terminaterMaskParam = null;
			public IncTaskParam incTaskParam			= null;
			public ClearTaskCountParam clearTaskCountParam = null;
			public ClearTaskRecordParam clearTaskRecordParam = null;
			public SystemMailParam systemMailParam		= null;
			public FollowTaskParam followTalkParam		= null;
			public StageParam stageParam				= null;
			public HPParam hpParam						= null;
			public HPGenParam hpGenParam				= null;
			public DamageParam damageParam				= null;
			public PKProtectParam pkProtectParam		= null;
			public GainEXPRateParam gainExpRateParam	= null;
			public GainMoneyRateParam gainMoneyRateParam= null;
			public QTEParam qteParam					= null;
			public MountSpeedParam mountSpeedParam		= null;
			public MineSpeedParam mineSpeedParam		= null;
			public IntimacyParam intimacyParam			= null;
			public HomeParam homeParam					= null;
			public IntegralParam integralParam			= null;
			
			public void ReadData(BinaryReader br)
			{
				// Types with no case, such as enumTONone, enumTOTLua and enumTOUpgradeLv, consume
				// only the 4-byte type, so the stream must hold no payload for them;
				// HandleListOfOperation still acts on enumTOUpgradeLv, which needs no param.
				taskOpertaion	= (ETaskOperation)br.ReadInt32();
				switch(taskOpertaion)
				{
				case ETaskOperation.enumTOExp:
					expParam = new EXPParam();
					expParam.ReadData(br);
					break;
				case ETaskOperation.enumTOBindMoney:
					moneyParam = new MoneyParam();
					moneyParam.ReadData(br);
					break;
				case ETaskOperation.enumTOBindCash:
					bindCashParam = new BindCashParam();
					bindCashParam.ReadData(br);
					break;
				case ETaskOperation.enumTOItem:
					itemParam = new ItemParam();
					itemParam.ReadData(br);
					break;
				case ETaskOperation.enumTOPKValue:
					pkParam = new PKParam();
					pkParam.ReadData(br);
					break;
				case ETaskOperation.enumTORepu:
					repuParam = new RepuParam();
					repuParam.ReadData(br);
					break;
				case ETaskOperation.enumTOVital:
					vitalParam = new VitalParam();
					vitalParam.ReadData(br);
					break;
				case ETaskOperation.enumTOAchievementPoint:
					achievementParam = new AchievementParam();
					achievementParam.ReadData(br);
					break;
				case ETaskOperation.enumTOTitle:
					titleParam = new TitleParam();
					titleParam.ReadData(br);
					break;
				case ETaskOperation.enumTOBuff:
					buffParam = new BuffParam();
					buffParam.ReadData(br);
					break;
				case ETaskOperation.enumTOSkill:
					skillParam = new SkillParam();
					skillParam.ReadData(br);
					break;
				case ETaskOperation.enumTOBattleFieldScore:
					battleFieldParam = new BattleFieldParam();
					battleFieldParam.ReadData(br);
					break;
				case ETaskOperation.enumTODoubleExpTime:
					doubleExpParam = new DoubleExpParam();
					doubleExpParam.ReadData(br);
					break;
				case ETaskOperation.enumTOMonster:
					monCtrlParam = new MonCtrlParam();
					monCtrlParam.ReadData(br);
					break;
				case ETaskOperation.enumTOUnitSummon:
					summonParam = new SummonParam();
					summonParam.ReadData(br);
					break;
				case ETaskOperation.enumTOMineSummon:
					mineSummonParam = new MineSummonParam();
					mineSummonParam.ReadData(br);
					break;
				case ETaskOperation.enumTOCameraMove:
					cameraParam = new CameraParam();
					cameraParam.ReadData(br);
					break;
				case ETaskOperation.enumTOTrans:
					transParam = new TransParam();
					transParam.ReadData(br);
					break;
				case ETaskOperation.enumTOTransBack:
					transBackParam = new TransBackParam();
					transBackParam.ReadData(br);
					break;
				case ETaskOperation.enumTOForceMove:
					forceMoveParam = new ForceMoveParam();
					forceMoveParam.ReadData(br);
					break;
				case ETaskOperation.enumTOSendMsg:
					msgParam = new MsgParam();
					msgParam.ReadData(br);
					break;
				case ETaskOperation.enumTONewTask:
					newTaskParam = new NewTaskParam();
					newTaskParam.ReadData(br);
					break;
				case ETaskOperation.enumTOTerminateTask:
					terminaterMaskParam = new TerminaterMaskParam();
					terminaterMaskParam.ReadData(br);
					break;
				case ETaskOperation.enumTOIncTaskCount:
					incTaskParam = new IncTaskParam();
					incTaskParam.ReadData(br);
					break;
				case ETaskOperation.enumTOClearTaskCount:
					clearTaskCountParam = new ClearTaskCountParam();
					clearTaskCountParam.ReadData(br);
					break;
				case ETaskOperation.enumTOClearTaskRecord:
					clearTaskRecordParam = new ClearTaskRecordParam();
					clearTaskRecordParam.ReadData(br);
					break;
				case ETaskOperation.enumTOSystemMail:
					systemMailParam = new SystemMailParam();
					systemMailParam.ReadData(br);
					break;
				case ETaskOperation.enumTOFollowTalk:
					followTalkParam = new FollowTaskParam();
					followTalkParam.ReadData(br);
					break;
				case ETaskOperation.enumTOSetStageVar:
					stageParam = new StageParam();
					stageParam.ReadData(br);
					break;
				case ETaskOperation.enmuToHP:
					hpParam = new HPParam();
					hpParam.ReadData(br);
					break;
				case ETaskOperation.enumToHPGen:
					hpGenParam = new HPGenParam();
					hpGenParam.ReadData(br);
					break;
				case ETaskOperation.enumToDamage:
					damageParam = new DamageParam();
					damageParam.ReadData(br);
					break;
				case ETaskOperation.enumToPKProtectTime:
					pkProtectParam = new PKProtectParam();
					pkProtectParam.ReadData(br);
					break;
				case ETaskOperation.enumToGainExpRate:
					gainExpRateParam = new GainEXPRateParam();
					gainExpRateParam.ReadData(br);
					break;
				case ETaskOperation.enumToGainMoneyRate:
					gainMoneyRateParam = new GainMoneyRateParam();
					gainMoneyRateParam.ReadData(br);
					break;
				case ETaskOperation.enumToQTELevel:
					qteParam = new QTEParam();
					qteParam.ReadData(br);
					break;
				case ETaskOperation.enumToStartMountSpeed:
					mountSpeedParam = new MountSpeedParam();
					mountSpeedParam.ReadData(br);
					break;
				case ETaskOperation.enumToMineSpeed:
					mineSpeedParam = new MineSpeedParam();
					mineSpeedParam.ReadData(br);
					break;
				case ETaskOperation.enumToIntimacy:
					intimacyParam = new IntimacyParam();
					intimacyParam.ReadData(br);
					break;
				case ETaskOperation.enumToHome:
					homeParam = new HomeParam();
					homeParam.ReadData(br);
					break;
				case ETaskOperation.enumTOIntegral:
					integralParam = new IntegralParam();
					integralParam.ReadData(br);
					break;
				}
			}
			/// <summary>
			/// Experience award, 19 bytes: an 8-byte amount, a table ID, three flag bytes and a
			/// level. The flags are read default, fix, revise, while DoGetEXPAward tests them fix,
			/// revise, default.
			/// </summary>
			public class EXPParam
			{
				public long awardExp			= 0;
				public uint expReviseTID		= 0;
				public bool expDefaultRevise	= false;
				public bool expFix				= false;
				public bool expRevise			= false;
				public uint expReviseLev		= 0;
				
				public void ReadData(BinaryReader br)
				{
					awardExp		= br.ReadInt64();
					expReviseTID 	= br.ReadUInt32();
					expDefaultRevise= br.ReadByte() != 0;
					expFix			= br.ReadByte() != 0;
					expRevise		= br.ReadByte() != 0;
					expReviseLev	= br.ReadUInt32();
				}
			};

			/// <summary>
			/// Money award, 18 bytes: an 8-byte amount, a table ID, two flag bytes and a level;
			/// here the revise flag comes before the default flag in the stream.
			/// </summary>
			public class MoneyParam
			{
				public long money				= 0;
				public uint moneyReviseTID		= 0;
				public bool moneyRevise			= false;
				public bool moneyDefaultRevise	= false;
				public uint moneyReviseLev		= 0;
				
				public void ReadData(BinaryReader br)
				{
					money				= br.ReadInt64();
					moneyReviseTID 		= br.ReadUInt32();
					moneyRevise			= br.ReadByte() != 0;
					moneyDefaultRevise	= br.ReadByte() != 0;
					moneyReviseLev		= br.ReadUInt32();
				}
			};
			
			public class BindCashParam
			{
				public uint awardBindCash		= 0;
				
				public void ReadData(BinaryReader br)
				{
					awardBindCash		= br.ReadUInt32();
				}
			};

			/// <summary>
			/// Item award list: a normalize flag byte, a UInt32 count and that many 29-byte
			/// AwardItemInfo rows; the award getters loop up to awardItemNum.
			/// </summary>
			public class ItemParam
			{
				public bool normalize					= false;
				public uint awardItemNum				= 0;
				public AwardItemInfo[] awardItems 		= null;
				
				public void ReadData(BinaryReader br)
				{
					normalize		= br.ReadByte() != 0;
					awardItemNum	= br.ReadUInt32();
					awardItems = new AwardItemInfo[awardItemNum];
					for(uint i = 0; i < awardItemNum; ++i)
					{
						awardItems[i] = new AwardItemInfo();
						awardItems[i].ReadData(br);
					}
				}
			};
			
			public class PKParam
			{
				public bool resetPKValue	= false;
				public uint awardPKValue	= 0;
				
				/// <summary>
				/// 5 bytes: a reset flag byte, then the PK amount.
				/// </summary>
				public void ReadData(BinaryReader br)
				{
					resetPKValue	= br.ReadByte() != 0;
					awardPKValue	= br.ReadUInt32();
				}
			};
			
			public class RepuParam
			{
				public int awardRepuType	= 0;
				public uint awardRepuID		= 0;
				public uint awardRepuValue	= 0;
				public bool awardRepuSet	= false;
				public bool hidePromote     = false;
				/// <summary>
				/// 14 bytes: reputation type, ID and value, then two flag bytes.
				/// </summary>
				public void ReadData(BinaryReader br)
				{
					awardRepuType	= br.ReadInt32();
					awardRepuID		= br.ReadUInt32();
					awardRepuValue	= br.ReadUInt32();
					awardRepuSet	= br.ReadByte() != 0;
					hidePromote 	= br.ReadByte() != 0;
				}
			};
			
			public class VitalParam
			{
				public uint awardVital		= 0;
				
				public void ReadData(BinaryReader br)
				{
					awardVital		= br.ReadUInt32();
				}
			};
			
			public class AchievementParam
			{
				public uint awardAchievementPoint	= 0;
				
				public void ReadData(BinaryReader br)
				{
					awardAchievementPoint	= br.ReadUInt32();
				}
			};
			
			public class TitleParam
			{
				public uint awardTitle		= 0;
				
				public void ReadData(BinaryReader br)
				{
					awardTitle		= br.ReadUInt32();
				}
			};
			
			public class BuffParam
			{
				public uint awardBuffID		= 0;
				public uint awardBuffLv		= 0;
				public uint despellBuffID		= 0;
				
				/// <summary>
				/// 12 bytes: buff ID, buff level and the buff ID to remove.
				/// </summary>
				public void ReadData(BinaryReader br)
				{
					awardBuffID		= br.ReadUInt32();
					awardBuffLv		= br.ReadUInt32();
					despellBuffID	= br.ReadUInt32();
				}
			};
			
			public class SkillParam
			{
				public uint awardSkillID	= 0;
				public uint awardSkillLv	= 0;
				public uint delSkillID		= 0;
				
				/// <summary>
				/// 12 bytes: skill ID, skill level and the skill ID to delete.
				/// </summary>
				public void ReadData(BinaryReader br)
				{
					awardSkillID	= br.ReadUInt32();
					awardSkillLv	= br.ReadUInt32();
					delSkillID		= br.ReadUInt32();
				}
			};
			
			/// <summary>
			/// A UInt32 count followed by pairs of score type and score, read inline into new
			/// BattleFieldScoreInfo objects.
			/// </summary>
			public class BattleFieldParam
			{
				public uint	battleFieldScoreNum			= 0;
				public BattleFieldScoreInfo[]
						battleFieldScores	= null;
				
				public void ReadData(BinaryReader br)
				{
					battleFieldScoreNum = br.ReadUInt32();
					battleFieldScores = new BattleFieldScoreInfo[battleFieldScoreNum];
					for(uint i = 0; i < battleFieldScoreNum; ++i)
					{
						battleFieldScores[i] = new BattleFieldScoreInfo();
						battleFieldScores[i].battleFieldScoreType = br.ReadUInt32();
						battleFieldScores[i].battleFieldScore = br.ReadUInt32();
					}
				}
				
				public class BattleFieldScoreInfo
				{
					public uint battleFieldScoreType = 0;
					public uint battleFieldScore = 0;
				};
			};
			
			public class DoubleExpParam
			{
				public uint awardDoubleExpTime	= 0;
				
				public void ReadData(BinaryReader br)
				{
					awardDoubleExpTime		= br.ReadUInt32();
				}
			};
			
			public class MonCtrlParam
			{
				public bool randMonCtrl	= false;
				public uint monCtrlNum	= 0;
				public MonCtrlInfo[] monCtrls;
				
				/// <summary>
				/// A random flag byte, a UInt32 count and that many 9-byte MonCtrlInfo entries.
				/// </summary>
				public void ReadData(BinaryReader br)
				{
					randMonCtrl		= br.ReadByte() != 0;
					monCtrlNum		= br.ReadUInt32();
					monCtrls = new MonCtrlInfo[monCtrlNum];
					for(uint i = 0; i < monCtrlNum; ++i)
					{
						monCtrls[i] = new MonCtrlInfo();
						monCtrls[i].ReadData(br);
					}
				}
			};
			
			public class SummonParam
			{
				public TaskUnitSummonInfo unitSummonInfo = new TaskUnitSummonInfo();
				/// <summary>
				/// Fills the 28-byte struct field in place.
				/// </summary>
				public void ReadData(BinaryReader br)
				{
					unitSummonInfo.ReadData(br);
				}
			};
			
			public class MineSummonParam
			{
				public uint mineSummonID = 0;
				public void ReadData(BinaryReader br)
				{
					mineSummonID = br.ReadUInt32();
				}
			};

			/// <summary>
			/// Camera move: a UInt32 count of animation IDs, the IDs, then a hide-other-players
			/// flag byte. HandleListOfOperation turns each ID into a path with GetPathByID before
			/// playing them.
			/// </summary>
			public class CameraParam
			{
				public uint cameraAnimNum		= 0;
				public uint[] cameraAniArray	= null;
				public bool isHideElseplayer	= false;
				
				public void ReadData(BinaryReader br)
				{
					cameraAnimNum	= br.ReadUInt32();
					cameraAniArray = new uint[cameraAnimNum];
					for(uint i = 0; i < cameraAnimNum; ++i)
					{
						cameraAniArray[i] = br.ReadUInt32();
					}
					isHideElseplayer = br.ReadByte() != 0;
				}
			};
			
			public class TransParam
			{
				public bool onlyInSameMap		= false;
				public uint uiTransWldTID		= 0;
				public ZoneVert transPt;
				public byte transDir			= 0;
				
				/// <summary>
				/// 18 bytes: a same-map flag byte, world template ID, 12-byte point and a direction
				/// byte.
				/// </summary>
				public void ReadData(BinaryReader br)
				{
					onlyInSameMap	= br.ReadByte() != 0;
					uiTransWldTID	= br.ReadUInt32();
					transPt.ReadData(br);
					transDir		= br.ReadByte();
				}
			};
			
			public class TransBackParam
			{
				public uint transBackWldTID		= 0;
				public ZoneVert transBackPt;
				public byte transBackDir		= 0;
				
				/// <summary>
				/// 17 bytes: world template ID, 12-byte point and a direction byte.
				/// </summary>
				public void ReadData(BinaryReader br)
				{
					transBackWldTID	= br.ReadUInt32();
					transBackPt.ReadData(br);
					transBackDir	= br.ReadByte();
				}
			};
			
			public class ForceMoveParam
			{
				public uint forceMovePathID		= 0;
				
				public void ReadData(BinaryReader br)
				{
					forceMovePathID		= br.ReadUInt32();
				}
			};
			
			public class MsgParam
			{
				public int msgChannelOnDeliver	= 0;
				public uint msgID				= 0;
				
				/// <summary>
				/// 8 bytes: channel as Int32, then message ID.
				/// </summary>
				public void ReadData(BinaryReader br)
				{
					msgChannelOnDeliver	= br.ReadInt32();
					msgID				= br.ReadUInt32();
				}
			};
			
			public class NewTaskParam
			{
				public uint newTaskID			= 0;
				
				public void ReadData(BinaryReader br)
				{
					newTaskID			= br.ReadUInt32();
				}
			};
			
			public class TerminaterMaskParam
			{
				public uint terminaterMask		= 0;
				
				public void ReadData(BinaryReader br)
				{
					terminaterMask		= br.ReadUInt32();
				}
			};
			
			public class IncTaskParam
			{
				public uint incTaskCount		= 0;
				
				public void ReadData(BinaryReader br)
				{
					incTaskCount		= br.ReadUInt32();
				}
			};
			
			public class ClearTaskCountParam
			{
				public uint clearTaskCount		= 0;
				
				public void ReadData(BinaryReader br)
				{
					clearTaskCount		= br.ReadUInt32();
				}
			};
			
			public class ClearTaskRecordParam
			{
				public uint clearTaskRecord		= 0;
				
				public void ReadData(BinaryReader br)
				{
					clearTaskRecord		= br.ReadUInt32();
				}
			};
			
			public class SystemMailParam
			{
				public uint systemMail		= 0;
				
				public void ReadData(BinaryReader br)
				{
					systemMail		= br.ReadUInt32();
				}
			};
			
			/// <summary>
			/// Talk ID that HandleListOfOperation passes to UEDialogMan.ShowTalk and, for
			/// whole-task lists, looks up as a TALK_PROC.
			/// </summary>
			public class FollowTaskParam
			{
				public uint followTalk		= 0;
				
				public void ReadData(BinaryReader br)
				{
					followTalk		= br.ReadUInt32();
				}
			};
			
			/// <summary>
			/// Stage variable change, 9 bytes: key, amount and an increment flag byte.
			/// </summary>
			public class StageParam
			{
				public int stageChangeKey	= 0;
				public int stageChangeNum	= 0;
				public bool stageChangeByInc= false;
				public void ReadData(BinaryReader br)
				{
					stageChangeKey		= br.ReadInt32();
					stageChangeNum		= br.ReadInt32();
					stageChangeByInc	= br.ReadByte() != 0;
				}
			};
			
			public class HPParam
			{
				public uint hp				= 0;
				public void ReadData(BinaryReader br)
				{
					hp		= br.ReadUInt32();
				}
			};

			public class HPGenParam
			{
				public uint hpGen			= 0;
				public bool combat			= false;
				/// <summary>
				/// 5 bytes: regeneration amount, then a combat flag byte.
				/// </summary>
				public void ReadData(BinaryReader br)
				{
					hpGen		= br.ReadUInt32();
					combat		= br.ReadByte() != 0;
				}
			};
			
			public class DamageParam
			{
				public uint damage			= 0;
				public void ReadData(BinaryReader br)
				{
					damage		= br.ReadUInt32();
				}
			};

			public class PKProtectParam
			{
				public float pkProtectTime		= 0;
				public void ReadData(BinaryReader br)
				{
					pkProtectTime		= br.ReadSingle();
				}
			};

			public class GainEXPRateParam
			{
				public float gainExpRate		= 0;
				public void ReadData(BinaryReader br)
				{
					gainExpRate		= br.ReadSingle();
				}
			};
			
			public class GainMoneyRateParam
			{
				public float gainMoneyRate		= 0;
				public void ReadData(BinaryReader br)
				{
					gainMoneyRate		= br.ReadSingle();
				}
			};
			
			public class QTEParam
			{
				public uint qteLevel		= 0;
				public void ReadData(BinaryReader br)
				{
					qteLevel		= br.ReadUInt32();
				}
			};
			
			public class MountSpeedParam
			{
				public float mountSpeed		= 0;
				public void ReadData(BinaryReader br)
				{
					mountSpeed		= br.ReadSingle();
				}
			};
			
			public class MineSpeedParam
			{
				public float mineSpeed		= 0;
				public void ReadData(BinaryReader br)
				{
					mineSpeed		= br.ReadSingle();
				}
			};
			
			public class IntimacyParam
			{
				public int intimacy		= 0;
				public void ReadData(BinaryReader br)
				{
					intimacy		= br.ReadInt32();
				}
			};
			
			public class HomeParam
			{
				public int homeType	= 0;
				public int homeParam= 0;
				public void ReadData(BinaryReader br)
				{
					homeType	= br.ReadInt32();
					homeParam	= br.ReadInt32();
				}
			};
			
			public class IntegralParam
			{
				public int intergralType= 0;
				public int selfValue 	= 0;
				public int partnerValue = 0;
				/// <summary>
				/// 12 bytes: three Int32 values, type first.
				/// </summary>
				public void ReadData(BinaryReader br)
				{
					intergralType = 	br.ReadInt32();
					selfValue = 		br.ReadInt32();
					partnerValue =		br.ReadInt32();
				}
			};
		};
	}
}
