/// <summary>
/// Definitions shared by the network code: object id kinds, chat channels, handler priorities and
/// the values that game-server commands carry.
/// </summary>
public class UENetDef
{
    // An object id keeps its kind in the bits from ID_KIND_SHIFT up: 0 player, 1 NPC, 2 matter,
    // 3 sub-object.
    private const int ID_KIND_SHIFT = 56;

    public static bool IsPlayerID(long id)
    {
        return id > 0 && (id >> ID_KIND_SHIFT) == 0;
    }

    public static bool IsNPCID(long id)
    {
        return (id >> ID_KIND_SHIFT) == 1;
    }

    public static bool IsMatterID(long id)
    {
        return (id >> ID_KIND_SHIFT) == 2;
    }

    public static bool IsSubObjID(long id)
    {
        return (id >> ID_KIND_SHIFT) == 3;
    }

    // Passed as a handler's LogicState: bit 1 lets it run while logging in, bit 2 in the game.
    public enum HANDLERPRIORITY
    {
        HP_DEFAULT = 2,
        HP_NETWORKLAYER = 3,
    }

    public enum ChatChannel
    {
        SYSTEM = 0,
        LEAGUE = 1,
        WORLD = 2,
        LOCAL = 3,
        TEAM = 4,
        GP_CHAT_SYSTEM = 5,
        FIGHT = 6,
        CROSS = 7,
    }

    [System.Flags]
    public enum GP_DAMAGE_FLAG
    {
        GP_DAMAGE_NORMAL = 0,
        GP_DAMAGE_CRIT = 0x1,
        GP_DAMAGE_MISS = 0x2,
        GP_DAMAGE_IMMUNE = 0x4,
        GP_DAMAGE_INVINCIBLE = 0x8,
        GP_DAMAGE_PIERCE = 0x10,
        GP_DAMAGE_BLOCK = 0x20,
        GP_DAMAGE_SKILL = 0x40,
    }

    public enum SPEC_STATE
    {
        DYING = 0,
        FLOATING = 1,
        LEAGUE_WAR = 2,
        DART = 3,
        COMBAT = 4,
        LEAGUE_WAR_SCORE = 5,
    }

    public class PVP_MASK : LANRAREL.PVP_MASK
    {
    }

    public class PVP_ATTACK_MODEL : LANRAREL.PVP_ATTACK_MODEL
    {
    }

    public enum LOGOUT_TYPE
    {
        LOGOUT_CLIENT_FORCE = 0,
        LOGOUT_HALF = 1,
        LOGOUT_FULL = 2,
    }

    public enum MoneyChangeReason
    {
        MONEY_CHANGE_REASON_TASK = 0,
        MONEY_CHANGE_REASON_MAIL = 1,
        MONEY_CHANGE_REASON_INSTANCE_WIPEOUT = 2,
        MONEY_CHANGE_REASON_GIFT_CARD = 3,
    }

    public enum CURE_STOP_REASON
    {
        FINISH = 0,
    }

    public enum BATTLE_CAMP
    {
        NONE = 0,
        INVADER = 1,
        DEFENDER = 2,
    }

    public enum VITAL_REASON
    {
        REASON_CLEAR_FATIGUE = 0,
        REASON_BUY_VITAL_ITEM = 1,
    }

    public enum ShortcutBar
    {
        SLOT_GENERAL0 = 0,
        NUM_SLOTS = 8,
    }

    // Bits of an object's state mask. The game sets or reads some itself: dead 0 (UEElsePlayer,
    // UEHostPlayer.Revive), invade 6, dart 14, league war 23, dying 32, floating 33, path move 39,
    // league war score 60 (UEGSCmdPlayer), 28 and 31 (UENPCStateControlled), stealth 3 (UENPC); and
    // UEElsePlayer reads the server's info state with changed 1, horcrux 5, duel 8, attacker 10,
    // defender 11, riding 13, following 14, multi-mount 15, wing 24, servant 38.
    public static class PROPERTY_STATES_MASK
    {
        public const ulong STATE_PVP_ATTACKER = 1ul << 10;
        public const ulong STATE_PVP_DEFENDER = 1ul << 11;
        public const ulong STATE_CHANGED = 1ul << 1;
        public const ulong STATE_SERVANT = 1ul << 38;
        public const ulong STATE_FOLLOWING = 1ul << 14;
        public const ulong STATE_WING = 1ul << 24;
        public const ulong STATE_HORCRUX = 1ul << 5;
        public const ulong STATE_IDLE = 1ul << 9;
        public const ulong STATE_SILENT = 1ul << 16;
        public const ulong STATE_ROOT = 1ul << 17;
        public const ulong STATE_MELEE_DISABLED = 1ul << 12;
        public const ulong STATE_LEAGUE_WAR = 1ul << 23;
        public const ulong STATE_DEAD = 1ul << 0;
        public const ulong STATE_CHAOS_WAR_GREEN = 1ul << 18;
    }

    public static class MOVE_FLAG
    {
        // The special-move kind of a path move sits in bits 12 to 15 of the move channel.
        public static void SetSpecialMove(ref ushort channel, BelraVex.SPECIAL_MOVE spmove)
        {
            channel = (ushort)((channel & 0x0fff) | (((int)spmove & 0x0f) << 12));
        }
    }

    public enum FRIEND_STATUS
    {
        FRIEND_ST_ISADDREQUESTOR = 0,
        FRIEND_ST_ADDEDBYRESPONDER = 1,
        FRIEND_ST_ADDEDTOBLACK = 2,
        FRIEND_ST_ONLINENOTICE = 3,
    }

    public enum ExpType
    {
        EXP_TYPE_HERO_EXP = 0,
        EXP_TYPE_STORE_EXP = 1,
        EXP_TYPE_RANK_EXP = 2,
    }

    public enum ByteReceiveExpReason
    {
        Period_TASK = 0,
        COMPENSATE_EXP = 24,
    }

    public static class GSCmdType
    {
        public const int GSCmd_ACTIVE_TASK_LIST = 333;
        public const int GSCmd_TASK_DELIVER_EXP = 334;
        public const int GSCmd_DELIVER_MONEY = 335;
        public const int GSCmd_TASK_DELIVER_REPUTATION = 339;
        public const int GSCmd_TASK_VAR_DATA = 341;
        public const int GSCmd_WIPEOUT_WEEK_TASK = 342;
        public const int GSCmd_SUBOBJ_INFO_LIST = 343;
        public const int GSCmd_SUBOBJ_ENTER_WORLD = 344;
        public const int GSCmd_SUBOBJ_ENTER_SLICE = 345;
        public const int GSCmd_SUBOBJ_TAKE_EFFECT = 346;
        public const int GSCmd_OBJECT_PERFORM_SKILL = 347;
        public const int GSCmd_INTERRUPT_SKILL = 348;
        public const int GSCmd_SKILL_MOVE_NOTIFY = 349;
        public const int GSCmd_SKILL_CAST_ERROR = 350;
        public const int GSCmd_PLAYER_EXTRA_SKILL = 351;
        public const int GSCmd_BLOOD_PERFUSION_RE = 352;
        public const int GSCmd_BLOOD_PERFUSION_ALL_RE = 353;
        public const int GSCmd_TEAM_PLAYER_STATUS = 354;
        public const int GSCmd_TEAM_POS = 355;
        public const int GSCmd_TEAM_MEMBER_PICKUP = 358;
        public const int GSCmd_LTO_VIP_INFO = 359;
        public const int GSCmd_LTO_MIDAS_INFO = 361;
        public const int GSCmd_LTO_MIDAS_GET_MONEY = 362;
        public const int GSCmd_PICKUP_MONEY = 363;
        public const int GSCmd_SPEND_MONEY = 364;
        public const int GSCmd_BATCH_LEARN_SKILL_RE = 365;
        public const int GSCmd_ACTIVATE_RUNE_SKILL_RE = 366;
        public const int GSCmd_SWITCH_BRANCH_RE = 367;
        public const int GSCmd_BRANCH_DATA = 368;
    }
}
