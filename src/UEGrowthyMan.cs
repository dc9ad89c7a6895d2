/*
 * Turns arena, battle, chaos and single-dungeon results into UEPlayEndParam objects and hands each
 * to SendGrowthyPlayEndEvent. Every such builder returns early unless
 * UEDistrictConf.IsSouthEastMobileControl is true. Arena and battle results find the host by
 * matching roleId in the info array and compare its faction with win_faction, while single
 * dungeons derive outcome and rating from the grade. The class keeps no state.
 */
using UnityEngine;
using System;

//Growthy打点分析管理器

public class UEGrowthyMan
{
    public static void SendGrowthySocialEvent(GROWTHY_SOCIAL_RSN rsn, string mid = "")
    {
    }

    public static void SendGrowthyAchievementEvent(GROWTHY_ACHIEVEMENT_TAG tag, GROWTHY_ACHIEVEMENT_CAT cat, string name, uint id)
    {
    }

    public static void SendGrowthyAuctionEvent(GROWTHY_AUCTION_TAG tag, int itemid = 0, string itemname = "", int itemprice = 0)
    {
    }

    public static void SendGrowthyGuildEvent(GROWTHY_GUILD_TAG tag, long guildid = 0, short guildlevel = 0)
    {
    }

    public static void SendGrowthyPlayEndEvent(UEPlayEndParam param)
    {
    }

    public static void SendGrowthyItemEvent(UEItemParam param)
    {
    }

    //竞技场战斗结果返回
    public static void Send3V3DungeonEvent(UEGSS2CArenaResult gs)
    {
        if (gs == null || !UEDistrictConf.IsSouthEastMobileControl())
            return;

        // If the host is not in gs.info, role_faction stays 0, so the result is WIN exactly when
        // win_faction is 0; gs.info must be non-null.
        byte role_faction = 0;
        for (int i = 0; i < gs.info.Length; i++)
        {
            if (gs.info[i].roleId == UEGlobal.GetHostPlayerID())
            {
                role_faction = gs.info[i].battle_faction;
                break;
            }
        }

        UEPlayEndParam param = new UEPlayEndParam();
        param.ULV = UEGlobal.GetHostPlayerLevel().ToString();
        param.PlayedStage = UEDungeon.DUNGEON_TYPE.ARENA3V3.ToString();
        // There is no draw outcome: any faction other than win_faction counts as LOSE.
        param.Win = (GROWTHY_PLAYEND_PWIN)(role_faction == gs.win_faction ? GROWTHY_PLAYEND_PWIN.WIN : GROWTHY_PLAYEND_PWIN.LOSE);
        param.LTG = GROWTHY_PLAYEND_TAG.PLAYEND.ToString();
        param.Mod = GROWTHY_PLAYEND_GMOD.EVENT;
        SendGrowthyPlayEndEvent(param);
    }

    //单人副本完成请求
    public static void SendSingleDungeonEvent(UEGSS2CInstanceGrade cmd, DYNAMIC_INSTANCE_CONFIG cfg)
    {
        if (cmd == null || cfg == null || !UEDistrictConf.IsSouthEastMobileControl())
            return;

        UEPlayEndParam param = new UEPlayEndParam();

        param.PTM = cmd.used_time;

        param.EXPR = (int)cmd.exp;
        param.GOLD = (int)cmd.first_money;
        param.ULV = UEGlobal.GetHostPlayerLevel().ToString();
        // Grades at or below 0 are sent as 0; for example, grade -1 gives SCR 0 and grade 2 gives
        // 2.
        param.SCR = cmd.grade <= 0 ? 0 : cmd.grade;

        // Type 2 is the tutorial path and sets no Win or WinDtl; type 0 maps to SINGLE and any
        // other value to TEAM.
        if (cfg.type == 2)  //新手训练
        {
            param.LTG = GROWTHY_PLAYEND_TAG.PLAYEND.ToString();
            param.Mod = GROWTHY_PLAYEND_GMOD.TUTORIAL;
            param.PlayedStage = UEDungeon.DUNGEON_TYPE.NEWBIE.ToString();
        }
        else
        {
            //副本类型
            string Type = cfg.type == 0 ? UEDungeon.DUNGEON_TYPE.SINGLE.ToString() : UEDungeon.DUNGEON_TYPE.TEAM.ToString();
            GROWTHY_PLAYEND_PWIN win = (GROWTHY_PLAYEND_PWIN)(cmd.grade > 0 ? GROWTHY_PLAYEND_PWIN.WIN : GROWTHY_PLAYEND_PWIN.LOSE);
            // Grade 3 gives BEST, 2 gives BETTER and anything else GOOD, so a loss with grade 0
            // still carries GOOD.
            GROWTHY_PLAYEND_PWIN_DTL dtl = (GROWTHY_PLAYEND_PWIN_DTL)((cmd.grade == 3 ? GROWTHY_PLAYEND_PWIN_DTL.BEST : (cmd.grade == 2 ? GROWTHY_PLAYEND_PWIN_DTL.BETTER : GROWTHY_PLAYEND_PWIN_DTL.GOOD)));

            param.LTG = GROWTHY_PLAYEND_TAG.PLAYEND.ToString();
            param.Mod = GROWTHY_PLAYEND_GMOD.DUNGEUN;
            param.PlayedStage = Type;
            param.WinDtl = dtl;
            param.Win = win;
        }

        UEGrowthyMan.SendGrowthyPlayEndEvent(param);
    }

    //战场副本完成请求
    public static void SendBattleDungeonEvent(UEGSS2CBattleResult cmd)
    {
        if (cmd == null || !UEDistrictConf.IsSouthEastMobileControl())
            return;

        byte _battle_faction = 0;
        long _battle_exp = 0;
        // As in the arena case, a host missing from cmd.info leaves faction 0 and exp 0.
        for (int i=0; i<cmd.info.Length; i++)
        {
            if (cmd.info[i].roleId == UEGlobal.GetHostPlayerID())
            {
                _battle_faction = cmd.info[i].battle_faction;
                _battle_exp = cmd.info[i].exp;
                break;
            }
        }
        GROWTHY_PLAYEND_PWIN win = (GROWTHY_PLAYEND_PWIN)(_battle_faction == cmd.win_faction ? GROWTHY_PLAYEND_PWIN.WIN : GROWTHY_PLAYEND_PWIN.LOSE);

        UEPlayEndParam param = new UEPlayEndParam();
        param.ULV = UEGlobal.GetHostPlayerLevel().ToString();
        // Battle results always use the BATTLE stage and EVENT mode, and unlike the arena they
        // carry the host's exp.
        param.PlayedStage = UEDungeon.DUNGEON_TYPE.BATTLE.ToString();
        param.Win = win;
        param.EXPR = (int)_battle_exp;
        param.LTG = GROWTHY_PLAYEND_TAG.PLAYEND.ToString();
        param.Mod = GROWTHY_PLAYEND_GMOD.EVENT;
        SendGrowthyPlayEndEvent(param);
    }

    //religon dungeon 请求
    public static void SendChaosBattleDungeonEvent(GROWTHY_PLAYEND_PWIN win, UEDungeon.DUNGEON_TYPE type)
    {
        // The caller decides win and stage type, so only the region check applies.
        if (!UEDistrictConf.IsSouthEastMobileControl())
            return;

        UEPlayEndParam param = new UEPlayEndParam();
        param.ULV = UEGlobal.GetHostPlayerLevel().ToString();
        param.PlayedStage = type.ToString();
        param.Win = win;
        param.LTG = GROWTHY_PLAYEND_TAG.PLAYEND.ToString();
        param.Mod = GROWTHY_PLAYEND_GMOD.EVENT;
        SendGrowthyPlayEndEvent(param);
    }

    //发送用户信息
    public static void SendUserInfo()
    {
    }

    //创建角色或者删除角色
    public static void SendUserCharInfo(GROWTHY_USERCHAR_STAT state)
    {
    }

    //itemstate 攻击 强化 镶嵌
    public static void SendUserItemInfo(GROWTHY_USERITEM_CLASS itemClass, GROWTHY_USERITEM_STATETYPE itemState, string itemID, string itemLevel)
    {
    }
}
