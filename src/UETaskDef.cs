using UnityEngine;
using BelraVex;

public partial class UETaskDef
{
	// 活跃任务数据版本
	public const uint TASK_DATA_VERSION					= 101;
	
	/// <summary>
	/// Per-type caps on active tasks; each of these is at most MAX_TASK_COUNT.
	/// </summary>
	public const int MAX_KEY_TASK_COUNT = 5;
	public const int MAX_REGION_TASK_COUNT = 20;
	public const int MAX_ACHIEVEMENT_TASK_COUNT = 50;
	public const int MAX_ADVENTURE_TASK_COUNT = 10;
	public const int MAX_BOUNTY_TASK_COUNT = 5;
	public const int MAX_DAILY_TASK_COUNT = 20;
	public const int MAX_ACTIVITY_TASK_COUNT = 30;
	public const int MAX_TREASURE_TASK_COUNT = 1;

	/// <summary>
	/// Cap on all active tasks together, of any type.
	/// </summary>
	public const int MAX_TASK_COUNT = 150;
	
	// 任务品质
	public enum TaskQuality
	{
		D = 1,
		C,
		B,
		A,
		S
	};
	
	/// <summary>
	/// Returns the experience multiplier for a bounty task of the given quality. Only S quality is
	/// scaled by the VIP bonus; D through A are fixed factors, and an undefined quality returns 0,
	/// which zeroes the reward.
	/// </summary>
	public static float GetBountyTaskExpFactor(TaskQuality quality)
	{
		// VIP加成
		int vipLv = UEGlobal.GetVipInfo() == null ? 0 : UEGlobal.GetVipInfo().VipLevel;

		switch(quality)
		{
		case TaskQuality.D:
			return 1.0f;
		case TaskQuality.C:
			return 1.445f;
		case TaskQuality.B:
			return 2.088f;
		case TaskQuality.A:
			return 3.017f;
		case TaskQuality.S:
			// S quality is the only branch that depends on VIP level; for example a VIP bonus of
			// 1.2 gives 3.71 * 1.2 = 4.452.
			return 3.71f * UEHostVip.GetExpAddition(UEHostVip.EXP_RATIO.BOUNTY_EXP_RATIO, vipLv);
		default: return 0.0f;
		}
	}

	/// <summary>
	/// Maps DayOfWeek (Sunday = 0) onto the weekday numbering used in task data, where Monday is 1
	/// and Sunday is 7. For example DayOfWeek.Sunday maps to 7 and DayOfWeek.Wednesday maps to 3.
	/// </summary>
	public static int[] task_week_map = {7, 1, 2, 3, 4, 5, 6};

	// 任务通信协议
	// C2S: Notify.command = 1
	public enum ClientNotification 
	{
		// 领取奖励
		TASK_CLT_NOTIFY_GET_AWARD							=   1,
		
		// 刷新赏金任务，搜寻符合条件的任务
		TASK_CLT_NOTIFY_REFRESH_BOUNTY_TASK					=   2,
		// 清除赏金任务
		TASK_CLT_NOTIFY_WIPEOUT_BOUNTY_TASK					=   3,
		// 手动触发目标（目前只用于摧毁机关，弹框提示）
		TASK_CLT_NOTIFY_MANUALLY_DELV						=   4,
		// 请求检查任务完成情况
		TASK_CLT_NOTIFY_CHECK_FINISH						=   5,
		// 请求检查任务是否完成情况
		TASK_CLT_NOTIFY_CHECK_GIVEUP						=   6,
		// 到达某地触发
		TASK_CLT_NOTIFY_REACH_SITE							=   7,
		// 自动触发目标（目前用于到达报点，玩家杀死npc）
		TASK_CLT_NOTIFY_AUTO_DELV							=   8,
		// 刷新任务状态(放弃等)
		TASK_CLT_NOTIFY_REFRESH_STATE						=   9,
		// 请求输入动态时间
		TASK_CLT_NOTIFY_DYN_TIMEMARK						=   10,
		// 动态数据请求
		TASK_CLT_NOTIFY_DYN_DATA							=   11,
		// 检查任务特殊奖励
		TASK_CLT_NOTIFY_SPECIAL_AWARD						=   12,

		// 通知服务端更新任务目标进度; 比如更新"累计充值数"
		TASK_CLT_NOTIFY_CHECK_UPDATE_STORAGE				=   13,

		// 支线任务：提前结束
		TASK_CLT_NOTIFY_CHECK_FAILED,
		
		// 以下为调试用
		TASK_CLT_NOTIFY_DEBUG_ONLY							= 200,

		// 调试命令. 告诉服务器删除记录
		TASK_CLT_NOTIFY_DEBUG_REMOVE_FINISH_TASK			=	200, 
		// 调试命令.强制触发任务, 后面任务编号或Robot
		TASK_CLT_NOTIFY_DEBUG_MANUAL_TRIG					=	201, 
		// 调试命令.强制放弃任务, 后面任务编号或Robot
		TASK_CLT_NOTIFY_DEBUG_FORCE_GIVEUP					=	202, 
		// 调试命令.强制触发任务, 后面任务编号或Robot
		TASK_CLT_NOTIFY_DEBUG_FORCE_TRIG					=	203, 
		// 调试命令.强制直接完成, 后面任务编号或Robot
		TASK_CLT_NOTIFY_DEBUG_FORCE_FIN_AWARD				=	204, 
		// 调试命令.清空已经完成任务列表
		TASK_CLT_NOTIFY_DEBUG_REMOVE_ALL_FINISH_TASK		=	205, 
		// 调试命令.获取当前任务状态
		TASK_CLT_NOTIFY_DEBUG_GET_ACTIVE_TASK				=	206, 
	};

	// S2C: Notify.command = 2
	public enum ServerNotification 
	{
		// Parameter: INT
		TASK_SVR_NOTIFY_ERROR_CODE					=	1,
		// parameter: [任务编号] INT
		TASK_SVR_NOTIFY_NEW							=	2,
		// parameter: [任务编号] INT
		TASK_SVR_NOTIFY_COMPLETE					=	3,
		// parameter: [任务编号] INT
		TASK_SVR_NOTIFY_GIVE_UP						=	4,
		// parameter: [目标编号].[任务编号] SHORT.INT
		TASK_SVR_NOTIFY_SLOT_SET_NUM				=	5,
		// parameter: [任务编号] INT
		TASK_SVR_NOTIFY_FINISHED					=	6,
		// parameter: [状态].[目标编号].[任务编号] CHAR.SHORT.INT
		TASK_SVR_NOTIFY_SUB_FINISHED				=	7,
		// parameter: [任务编号]... INT...
		TASK_SVR_NOTIFY_COMPLETE_AWARD				=	8,
		// parameter: [任务编号] INT
		TASK_SVR_NOTIFY_REMOVE_FINISH_RECORD		= 	9,
		
		// <轮数>.<目标时间戳>.<任务编号> INT.INT.INT
		TASK_SVR_NOTIFY_FINISH_TIME					= 	10,
		// <轮数>.<目标时间戳>.<任务编号> INT.INT.INT
		TASK_SVR_NOTIFY_CLEAR_FIN_REC				=	11,
		// <local time>.<task id>.<path id>.[<camera animation id>] INT.INT.INT.INT...
		TASK_SVR_NOTIFY_CAMERA_MOVE					= 	12,
		// notify task id . taskid . data len . data  INT.INT.INT.STRING
		TASK_SVR_NOTIFY_PROTECT_OBJ					= 	13,
		// notify task id . taskid . data len . data  INT.INT.INT.STRING
		TASK_SVR_NOTIFY_SUMMON_OBJ					= 	14,

		// notify task id . talk id
		TASK_SVR_NOTIFY_FOLLOW_TALK					= 	15,
		
		// notify task id . task id 
		TASK_SVR_NOTIFY_SPECIAL_AWARD				= 	16,
		
		// 调试命令. 调试信息
		TASK_SVR_NOTIFY_DEBUG_MESSAGE				=	200, 
		// 调试命令.获得当前的任务状态
		TASK_SVR_NOTIFY_DEBUG_ACTIVE_LIST			=	201, 
	};

	/// <summary>
	/// Codes up to 37 come from the server; 38 and above are produced by client checks. NONE (-1)
	/// means no check has run, which is distinct from SUCCESS (0).
	/// </summary>
	public enum TaskErrorCode
	{
		TASK_ERR_NONE							= -1,
		TASK_ERR_SUCCESS						= 0, // 成功
		TASK_ERR_INDETERMINATE					= 1, // 不确定的原因拒绝
		TASK_ERR_SAME_TASK						= 2, // 已经有相同的任务
		TASK_ERR_FULL							= 3, // 任务已满
		TASK_ERR_CANT_REDO						= 4, // 不是可重复
		TASK_ERR_FINISH_COUNT					= 5, // 已经完成的次数不够
		TASK_ERR_WRONG_TIME						= 6, // 不再时间段内
		TASK_ERR_LEVEL							= 7, // 等级不符合
		TASK_ERR_FIGHT							= 8, // 战斗力未达标
		TASK_ERR_TITLE							= 9, // 称号不符
		TASK_ERR_VITAL							= 10, // 活力值不足
		TASK_ERR_BATTLE_SCORE					= 11, // 战场积分不足
		TASK_ERR_REPU							= 12, // 声望未达标
		TASK_ERR_PREV_TASK						= 13, // 前提任务不符
		TASK_ERR_PROF							= 14, // 职业不满足
		TASK_ERR_PK_VALUE						= 15, // PK 值不满足
		TASK_ERR_SKILL							= 16, // 技能等级不满足
		TASK_ERR_BUFF							= 17, // Buff 等级不满足
		TASK_ERR_ITEM							= 18, // 携带物品不足
		TASK_ERR_REGION							= 19, // 非某区域可承接的任务
		TASK_ERR_ZONE							= 20, // 某处承接
		TASK_ERR_ACHIEVEMENT_POINT				= 21, // 成就点数不足
		TASK_ERR_GLOBAL_KEYVAL					= 22, // 全局任务变量下
		TASK_ERR_CARD							= 23, // 卡片未达标
		TASK_ERR_LEAGUE_MEMBER					= 24, // 联盟成员身份未达标
		TASK_ERR_MONEY							= 25, // 银币不符合
		TASK_ERR_CASH							= 26, // 元宝不符合
		TASK_ERR_GENDER							= 27, // 性别不符合
		TASK_ERR_BIND_STATE						= 28, // 绑定状态不符合
		TASK_ERR_VIP_LEVEL						= 29, // VIP等级不符合
		TASK_ERR_MARRY_STATUS					= 30, // 婚恋状态不符
		TASK_ERR_INTIMACY						= 31, // 亲密度值不符
		TASK_ERR_FACTION						= 32, // 阵营不符合
		
		/// <summary>
		/// Values 33 to 36 are not defined here, so a cast from one of them yields an unnamed enum
		/// value.
		/// </summary>
		TASK_ERR_LUA_CALL						= 37, // 调用LUA返回错误
		
		// client error code begin
		TASK_ERR_DEAD_UNRECEIVE					= 38, // 任务死亡不能接
		TASK_ERR_NOT_IN_TIME_LIMIT				= 39, // 时间不符合
		TASK_ERR_FREQUENCY_TIMEOUT				= 40, // 没有过接取时间间隔限制
		TASK_ERR_MAX_RCV						= 41, // 已经达到频度上限
		TASK_ERR_NO_TASK_TEMPL					= 42, // 没有任务模板，配置错误
		TASK_ERR_NOT_CAPTAIN					= 43, // 不是队长
		TASK_ERR_IN_INSTANCE					= 44, // 已经在副本内, 不能开副本任务
		TASK_ERR_INSTANCE_NOT_EXIST				= 45, // 指定类型副本不存在
		TASK_ERR_INSTANCE_VITAL					= 46, // 副本活力不足
		TASK_ERR_INSTANCE_COUNT					= 47, // 当天副本次数达到上限
		TASK_ERR_ENTER_INSTANCE					= 48, // 请求进入副本失败
		TASK_ERR_CREATE_INSTANCE				= 49, // 请求创建副本失败
		
		TASK_ERR_CREATE_DAY						= 50, // 开服天数不满足
		
		TASK_ERR_ONLYCASH						= 51, // 只充值元宝【领取累充奖励】
	};

	// 任务类型
	public enum TaskType
	{
		/// <summary>
		/// DELETED is -1 so that it never collides with a real type read from data.
		/// </summary>
		TASK_DELETED							=   -1,
		TASK_KEY								=	0,
		TASK_REGION								=	1,
		TASK_ACHIEVEMENT						=	2,
		TASK_ADVENTURE							=	3,
		TASK_BOUNTY								=	4,
		TASK_DAILY								=	5,
		TASK_ACTIVITY							=	6,
		TASK_TREASURE							=	7,
		TASK_BRANCH								=	8,
		TASK_RANDOM_INST						=	9,
		TASK_AWARD								=	10,
		/// <summary>
		/// This is a count of the basic types, not a real task type; GetTaskCountWithSameType
		/// treats it as "all types".
		/// </summary>
		TASK_TOTAL_BASIC_TYPES					=	11,
	};

	// 完成方式
	public enum EFinishMethod
	{
		/// <summary>
		/// These values are read straight from task data as Int32, so the numbers must stay in step
		/// with the data and the server.
		/// </summary>
		enumTMNone				= 0,
		
		enumTMMonster			= 1,
		enumTMItem				= 2,
		enumTMMine				= 3,
		enumTMReachRegion		= 4,
		enumTMReachZone			= 5,
		enumTMNPCReachSite		= 6,
		enumTMWaitTime			= 7,
		enumTMTitle				= 8,
		
		enumTMFinishedTask		= 9,
		enumTMFinishTask		= 10,
		
		enumTMKillPlayer		= 11,
		enumTMBuff				= 12,
		
		enumTMPlayerLevel		= 13,
		enumTMWipeOut			= 14,
		
		enumTMConsumeNormalCash	= 15,
		enumTMConsumeBindCash	= 16,
		enumTMFightValue		= 17,
		
		// 前置条件不达成
		enumTMMeetPremiseOfTask	= 18,
		enumTMUI				= 19,
		
		enumTMStageVar			= 20,
		
		// 用于任务切磋
		enumTMSummonMonsterPolicy = 21,
		
		enumTMRename			= 22,	// 改名一次
		enumTMEquip				= 23,	// 获得一个装备
		enumTMLearnSkill		= 24,	// 学会指定技能
		
		enumTransfer			= 25,  // 切换职业
		enumTMActivateRuneTime	= 26,	// 激活符文次数
		enumTMServant			= 27,	// 得到英灵
		enumTMActivateServant	= 28,	// 激活英灵
		enumTMMount				= 29,	// 得到坐骑 
		enumTMMountLevel		= 30,	// 升级坐骑
		enumTMWing				= 31,	// 得到翅膀 
		enumTMWingLevel			= 32,	// 翅膀升级
		enumTMInstanceTime		= 33,	// 在副本中打怪
		enumTMLoginTime			= 34,   // 登陆次数
		enumTMFriend			= 35,   // 完成加好友数
		enumTMEnemy				= 36,   // 完成干掉仇人数
		enumTMEnhanceEquip		= 37,   // 强化装备
		enumTMRefineEquip		= 38,	// 优化装备
		enumTMLearnSkillTime	= 39,   // 学习技能次数
		enumTMServantStarLevelUp= 40,	// 英灵升星次数
		enumTMServantLevelUp	= 41,	// 英灵升级
		enumTMAchievementPoint	= 42,	// 成就点
		enumTMVIPLevel			= 43,  // VIP等级
		enumTMMidas				= 44,	// 点金
		enumTMLeague			= 45,	// 加入联盟
		enumTMBindState			= 46,	// 绑定手机
		enumTMLuckDraw			= 47,   // 抽奖
		enumTMExchange			= 48,	// 兑换
		enumTMServantUnlockLucky= 49, // 英灵解锁幸运属性
		enumTMEnhanceLevel		= 50,   // 强化等级
		enumTMGemLevel			= 51,   // 等级最小宝石 
		enumTMIntimacy			= 52,   /* 亲密度达到多少 */
		enumTMMountEquip		= 53,   /* 强化马铠 */
		enumTMMLadderRanking	= 54,	/* 天梯排名 */
		enumTMShareCount		= 55,	/* 分享成功任务 */
		enumTMMinEnhanceLevel	= 56,	/* 身上装备强化等级最低XX级 */
		enumTMGemNum			= 57,	/* 大于某等级的宝石数量 */
		enumTMAccCharge			= 58,	/* 累计充值（无银币）任务 */
		enumTMSingleCharge		= 59, 	/* 单笔充值（无银币） */
		enumTMConsumeVital		= 60,	/* 消耗活力（无银币）*/
		enumTMSendFlowers		= 61,  /* 赠送鲜花（无银币）*/
		enumTMInlayEquipSoul	= 62,	// 镶嵌魂石
		enumTMUnlockHorcrux		= 63,	// 解锁命魂
		enumTMAwakeLucky		= 64,	// 外观装备觉醒
	};

	// 任务状态
	public enum EFinishState
	{
		/// <summary>
		/// The negative value stands for "no record", which keeps it apart from the two recorded
		/// outcomes.
		/// </summary>
		FS_NOT_FINISHED			= -1, // 还没有完成
		FS_FINISH_FAIL			= 0, // 失败
		FS_FINISH_SUCCESS		= 1, // 成功
	};

	// 任务前提条件
	public enum ETaskCondition
	{
		/// <summary>
		/// These values are read from data and select which parameter block TaskCond.ReadData
		/// parses, so renumbering one shifts the whole stream.
		/// </summary>
		enumTCNone					= 0,
		
		enumTCLevel					= 1,
		enumTCFight					= 2,
		enumTCTilte					= 3,
		enumTCVital					= 4,
		enumTCBattleScore			= 5,
		enumTCRepu					= 6,
		enumTCTask					= 7,
		enumTCFinishTaskCount		= 8,
		enumTCCls					= 9,
		enumTCPKValue				= 10,
		enumTCSkill					= 11,
		enumTCBuff					= 12,
		enumTCAchievementPoint		= 13,
		enumTCItem					= 14,
		
		enumTCOpenTime				= 15,
		enumTCOpenRegion			= 16,
		enumTCOpenZone				= 17,
		
		enumTCKeyValue				= 18,
		enumTCCard					= 19,
		enumTCLeagueMember			= 20,
		enumTCMoney					= 21,
		enumTCCash					= 22,
		enumTCGender				= 23,
		enumTCBindState				= 24,
		enumTCVIPLevel				= 25,
		enumTCMarry					= 26,
		enumTCIntimacy				= 27,
		enumTCFaction				= 28,
		enumTCLua					= 29,
		enumTCCreateDays			= 30,	/*创建天数*/
		enumTCOnlyCash				= 31,	//开服类消费,只充值元宝
	};

	// 任务操作
	public enum ETaskOperation
	{
		/// <summary>
		/// These values select which parameter block TaskOperation.ReadData parses. UpgradeLv (43)
		/// has no parameter block, so nothing is read after its type.
		/// </summary>
		enumTONone					= 0,
		
		enumTOExp					= 1,
		enumTOBindMoney				= 2,
		enumTOBindCash				= 3,
		enumTOItem					= 4,
		enumTOPKValue				= 5,
		enumTORepu					= 6,      // 声望
		enumTOVital					= 7,      // 活力值
		enumTOAchievementPoint		= 8,
		enumTOTitle					= 9,
		enumTOBuff					= 10,      // BUFF
		enumTOSkill					= 11,      // 技能
		
		// 战场积分
		enumTOBattleFieldScore		= 12,
		
		enumTODoubleExpTime			= 13,
		
		// 怪物控制
		enumTOMonster				= 14,
		
		enumTOUnitSummon			= 15,  // 任务NPC触发创建
		enumTOMineSummon			= 16,  // 采矿物创建
		
		enumTOCameraMove			= 17,  // 镜头移动
		enumTOTrans					= 18,  // 传送
		enumTOTransBack				= 19,  // 传送
		enumTOForceMove				= 20,  // 强制移动
		enumTOSendMsg				= 21,  // 发送消息
		enumTONewTask				= 22,  // 提交任务触发新任务
		enumTOTerminateTask			= 23,  // 提交任务快速完成任务链后续任务
		
		// 增加任务完成次数
		enumTOIncTaskCount			= 24,  // 动态数据
		// 清空任务完成次数
		enumTOClearTaskCount		= 25,  // 动态数据
		
		// 清空记录
		enumTOClearTaskRecord		= 26, 
		// 发系统邮件
		enumTOSystemMail			= 27,
		// 触发一个跟随对话
		enumTOFollowTalk			= 28,
		
		// Client trigger
		enumTOSetStageVar			= 29,
		
		// Server trigger
		enmuToHP					= 30,
		// Server trigger
		enumToHPGen					= 31,
		// Server trigger
		enumToDamage				= 32,
		// Server trigger
		enumToPKProtectTime			= 33,
		// Server trigger
		enumToGainExpRate			= 34,
		// Server trigger
		enumToGainMoneyRate			= 35,

		enumToQTELevel				= 36,

		enumToStartMountSpeed		= 37,

		enumToMineSpeed				= 38,

		enumToIntimacy				= 39,

		enumToHome					= 40,
		
		enumTOTLua					= 41,
		
		enumTOIntegral				= 42,  /* 副本积分奖励接口*/
		enumTOUpgradeLv				= 43,  //功能：【体验类任务】玩家历练到随服务器进程最高等级，不限制期数；
	};              


	// 任务时间检查
	public enum ETaskTmType
	{
		/// <summary>
		/// Date compares full year-to-minute values; Month, Week and Day compare only the fields
		/// below that period.
		/// </summary>
		enumTaskTimeDate			= 0 ,    // 绝对时间
		enumTaskTimeMonth			= 1,     // 每月刷新时间
		enumTaskTimeWeek			= 2,     // 每周刷新时间
		enumTaskTimeDay				= 3,     // 每天刷新时间
	};

	// 清理日期类型
	public enum ClearType
	{
		/// <summary>
		/// Count types reset an integer counter; Recode types reset a bitset record.
		/// </summary>
		enumCTNone				= 0,
		// 计数型 int
		// 每周末
		enumCTCountWeekly		= 1,
		// 每天末
		enumCTCountDaily		= 2,
		// 记录型 bitset
		// 每周末
		enumCTRecodeWeekly		= 3,
		// 每天末
		enumCTRecodeDaily		= 4,
	};

	// 创建时间类型
	public enum CreateTMType
	{
		enumCreateRole			= 0,
		enumOpenServer			= 1,
		enumMergeServer			= 2,
		enumReturn				= 3,
	};

	// 地区任务显示方式
	public enum ReginShowMode
	{
		enumShowInRegin			= 0,
		enumShowInOther			= 1,
	};

	// 地区任务是否忽略区域和地图
	public enum RegionMode
	{
		/// <summary>
		/// Compared against UETask.isIgnoreRegionAndMap; Ignore shows a region task everywhere.
		/// </summary>
		enumDoNotIgnore			= 0,
		enumIgnore				= 1,
	};

	// 任务完成方式
	public enum TaskFinishType
	{
		DIRECT					= 0,
		CLIENT					= 1,
		NPC						= 2,
	};
}
