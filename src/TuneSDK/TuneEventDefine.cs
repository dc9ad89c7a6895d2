/*
 * Defines compile-time constants: integer dungeon IDs in single and team pairs for three dungeons,
 * and the string names of tracked events such as registration, purchase, level milestones and
 * dungeon clears.
 */
using UnityEngine;

namespace TuneSDK
{
    public class TuneEventDefine 
    {
        /// <summary>
        /// Each dungeon has one ID for single play and one for team play.
        /// </summary>
        public const int Dungeon1_ID_SINGLE = 1011;
        public const int Dungeon1_ID_TEAM = 4147;

        public const int Dungeon2_ID_SINGLE = 805;
        public const int Dungeon2_ID_TEAM = 4138;

        public const int Dungeon3_ID_SINGLE = 63;
        public const int Dungeon3_ID_TEAM = 4141;


        /// <summary>
        /// Values keep their exact casing: PayUser and UsePkCount start with capitals, while the
        /// rest are lower case.
        /// </summary>
        public const string Registration = "registration";
        public const string Purchase = "purchase";
        public const string PayUser = "Pay_user";
        public const string TutorialComplete = "tutorial_complete";
        public const string FirstPay = "first_pay";
        public const string Level10 = "user_level10";
        public const string Level25 = "user_level25";
        public const string Level30 = "user_level30";
        public const string Level40 = "user_level40";
        public const string Level45 = "user_level45";
        public const string Level50 = "user_level50";
        public const string ClearDungeon1 = "clear_dungeon1";
        public const string ClearDungeon2 = "clear_dungeon2";
        public const string ClearDungeon3 = "clear_dungeon3";
        public const string FirstBossKill = "first_boss_kill";
        public const string UsePkCount = "Use_PK_count";
    }
}
