/*
 * Holds constants and plain data types for the host player: movement-report timing, reputation
 * slot indices, property containers and the kinds of special base properties. Apart from field
 * defaults and one flag property, none of these types has behavior.
 */
using UnityEngine;


// 主玩家常量定义
public class UEHostDef
{
    public const float MIN_MOVELEN = 0.5f;      // 移动最小距离

    /// <summary>
    /// UEHostMove starts its send interval at 100 and doubles it after each timed send, clamped to
    /// 500: 100, then 200, 400, and 500 from then on.
    /// </summary>
    public const uint MOVECMD_INTER_INIT = 100; // 移动时间片初始
    public const uint MOVECMD_INTER_MAX = 500;  // 移动时间片最大

    // 声望类型
    public enum ReputationIndex
    {
        PLAYER_REPU_APOCALYPSE_MONEY = 46,	    // 末日财富
        PLAYER_REPU_APOCALYPSE_MAZE = 47,	    // 迷宫经验
        PLAYER_FEATS = 48,			            // 功勋
        PLAYER_MILITARY_EXPLOIT = 49,			// 军功

        PLAYER_REPU_CAMP_PRIVATE_ALL = 51,	    // 营地当前所有声望
        PLAYER_REPU_EFFORT_ALL = 52,			// 努力值

        PLAYER_REPU_CAMP_PRIVATE = 53,			// 营地本天声望
        PLAYER_REPU_EFFORT_DAILY = 54,			// 努力值

        PLAYER_REPU_OFFLINE_ROBOT = 55,		    // 离线打宝声望
        PLAYER_REPU_LOVE = 56,			        // 爱情
        PLAYER_REPU_ENGAGED = 57,			    // 订婚
        PLAYER_REPU_SPREAD = 58,			    // 宣传次数        
        PLAYER_REPU_CONTRIBUTION_TOTAL = 60, 	// 贡献度总值
        PLAYER_REPU_CONTRIBUTION = 61,	        // 贡献度

        PLAYER_REPU_ADVENTURE_LEVEL	= 62,	    // 历练
        PLAYER_REPU_MAX,
    }

    /// <summary>
    /// Plain holder for the host's computed properties. The fixed-size arrays are allocated with
    /// the object, so every instance starts with zeroed arrays rather than nulls.
    /// </summary>
    public class HostProp
    {
        public long exp;		                // 经验
        public int curXP;		                // 精力
        public int maxXP;		                // 精力上限
        public int luckHealRate;	            // 欧皇概率
        public float runSpeed;			        // 移动速度
        public float mountSpeed;		        // 坐骑速度
        public float flySpeed;			        // 飞行速度
        public int attack;			            // 命中
        public int armor;			            // 回避
        public int dmgLow;			            // 伤害下限    
        public int dmgHigh;			            // 伤害上限
        public int def;			                // 物理防御
        public int specDamage;			        // 特殊攻击
        public int specDefense;			        // 特殊防御

        // 一级
        public int fortitude;			        // 力量
        public int strength;			        // 肉体
        public int agility;			            // 速度
        public int intelligence;		        // 智力
        public int belief;			            // 灵魂
        public int constitution;                // 体格

        // 二级
        public int attack_master;		        // 主动攻击
        public int attack_resist;		        // 被动防御

        public float dmgRatio;			        // 伤害倍率
        public int critRate;			        // 风暴概率
        public float critDmgRatio;		        // 风暴倍率
        public int impairCritRate;		        // 撕裂概率
        public float impairCritDmgRatio;		// 撕裂倍率

        public int luckDmgRate;			        // 欧皇打击概率
        public int directDmgRate;		        // 致死打击概率

        public int expAddon;			        // 经验加成
        public int healAddon;			        // 治疗加成

        public int rout;			            // 破击
        public int block;			            // 坚韧
        public int impale;			            // 穿刺

        public int[] hpGen = new int[2];		// 气血回复[0]：脱战增益，[1]：战斗增益
        public int[] mpGen = new int[2];		// 魔法回复
        public int[] xpGen = new int[2];		// 精力回复
        /// <summary>
        /// Five slots each for attack and defense properties, indexed in parallel.
        /// </summary>
        public int[] propDmg = new int[5];	    // 攻击属性
        public int[] propDef = new int[5];	    // 防御属性

        public int hitVal = 0;			        // 命中额外效果
        public int extraDmg = 0;		        // 额外伤害
        public int extraDef = 0;		        // 额外护盾

        public float dmpRate = 0.0f;		    // 物理伤害倍率
        public float critDmgRate;		        // 暴击额外伤害倍率
        public int deCritRate;			        // 防暴击率
        public float deCritDmgRate;		        // 防暴击额外伤害倍率

        /// <summary>
        /// Sized by the counts of the master and resist enums, so one entry exists per enum member
        /// below the count.
        /// </summary>
        public int[] master = new int[(int)EXTPROP_MASTER.ATT_MASTER_COUNT];	    // 主动属性
        public int[] resist = new int[(int)EXTPROP_RESIST.ATT_RESIST_COUNT];	    // 被动属性

        private bool mIsInited = false;
        /// <summary>
        /// Starts false. Nothing here sets it; it changes only through this setter.
        /// </summary>
        public bool IsInited
        {
            get { return mIsInited; }
            set { mIsInited = value; }
        }
    }

    public class HostBaseProp
    {
        public int max_hp;
        public int def;
        public int dmg_low_high;
        public int dmg_high;
        public int hit;
        public int evade;
    }

    /// <summary>
    /// Valid kinds are 0 to 4. INVALID (-1) and COUNT (5) lie outside that range and mark no kind.
    /// </summary>
    public enum SpecialBasePropType
    {
        INVALID = -1,       // 无效
        MOUNT = 0,          // 坐骑
        SERVANT = 1,        // 侍从
        AWAKE_LUCKY = 2,	// 圣杯觉醒
        WING = 3,	        // 翅膀
        HORCRUX = 4,	    // 魂器
        COUNT = 5,	        // 类型数
    };

    public class SpecialBaseProp
    {
        public int dmg;         // 攻击成长系数
        public int def;         // 物防成长系数
        public int max_hp;      // 血量成长系数
    }
}
