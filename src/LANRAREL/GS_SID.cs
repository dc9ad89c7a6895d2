/*
 * Integer constants that name game-server message ids in one run, so handlers can switch on a name
 * instead of a raw id.
 */
namespace LANRAREL
{
    public static class GS_SID
    {
        /// <summary>
        /// The ids run one after another from 251 to 267, with no gaps or repeats; a new id must
        /// not reuse a value already taken.
        /// </summary>
        public const int NPC_INFO_0 = 251;
        public const int PLAYER_INFO = 252;
        public const int PLAYER_INFO_LIST = 253;
        public const int SELF_INFO = 254;
        public const int PLAYER_ENTER_SLICE = 255;
        public const int PLAYER_ENTER_WORLD = 256;
        public const int PLAYER_INFO_0 = 257;
        public const int SELF_INFO_0 = 258;
        public const int HOST_MONEY = 259;
        public const int HOST_EXP = 260;
        public const int SERVER_STAGE_CHANGE = 261;
        public const int PLAYER_REINFORCE_RESULT = 262;
        public const int UPGRADE_EQUIP_RE = 263;
        public const int CASTRING_EQUIP_RE = 264;
        public const int MERGE_EQUIPMENT_RESULT = 265;
        public const int EQUIP_TRAIN_RE = 266;
        public const int EQUIP_ADVANCE_RE = 267;
    }
}
