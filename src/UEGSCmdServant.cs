/*
 * Applies the game server's servant commands to the host's servant records and refreshes whichever
 * servant dialogs are open. Full data and single-servant changes overwrite stats, skill points and
 * equipment on the matching UEHostServant.ServantItem. Other commands add experience, activate
 * shapes, place servants in summon slots, or set star numbers. Reply commands carry a result code:
 * a non-success code raises the server error popup and stops before any state changes.
 * RegistGSCmdServant pairs twelve command IDs with the twelve handlers by array position. Every
 * handler returns 0.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using BelraVex;
using LANRAREL;

public class UEGSCmdServant
{
    /// <summary>
    /// 角色改变为随从外形
    /// </summary>
    public static int On_GSCmd_PLAYER_CHANGE_SERVANT_SHAPE(UEGSCmd gsCmd)
    {
        // Updates the shape of whichever player the command names, then refreshes the open shape
        // dialog. The dialog refresh happens even when that player is not currently known.
        UEGSS2CPlayerChangeServantShape cmd = gsCmd as UEGSS2CPlayerChangeServantShape;

        UEPlayer player = UEGlobal.GetPlayer(cmd.playerID);
        if (player != null)
        {
            player.SetServant(cmd.servantShapeID);
        }

        DlgServantShape dlg = UEGlobal.GetUIMan().GetDialog<DlgServantShape>();
        if (dlg != null)
        {
            dlg.UpdateView();
        }

        return 0;
    }

    /// <summary>
    /// 获取随从数据返回
    /// </summary>
    public static int On_GSCmd_SERVANT_DATA(UEGSCmd gsCmd)
    {
        // Full servant snapshot. It sets the summon slot count and overwrites each listed servant,
        // then activates the listed shapes, then places summoned servants. Summons come last, so
        // they are placed onto records that are already updated.
        UEGSS2CServantData cmd = gsCmd as UEGSS2CServantData;

        UEHostServant host = UEGlobal.GetHostServant();
        if (host == null)
        {
            return 0;
        }

        host.SummonLocationNum = cmd.summon_location_num;

        for (int i = 0; i < cmd.servant_count; i++)
        {
            InfoServant data = cmd.servant[i];
            // Null entries and tids with no local ServantItem are skipped, so a snapshot never
            // creates new servant records here.
            if (data == null)
            {
                continue;
            }

            UEHostServant.ServantItem item = host.GetServantItem(data.tid);
            if (item == null)
            {
                continue;
            }

            // Any servant present in the snapshot is treated as activated.
            item.Actived = true;
            item.StarNum = data.star_num;
            item.Level = data.level;
            item.Exp = data.exp;
            item.FightPower = data.fight_power;
            item.Attack = data.attack;
            item.Defence = data.defence;
            item.HP = data.hp;
            item.AttackFactor = data.attack_factor;
            item.HpFactor = data.hp_factor;
            item.DefenceFactor = data.defense_factor;

            for (int j = 0; j < data.skill_num; j++)
            {
                item.SetSkillPoint(data.skill_point[j].skill, data.skill_point[j].point);
            }

            // Equipment is copied slot by slot over the incoming array's length, so item.Equips
            // must have at least that many slots.
            for (int k = 0; k < data.servant_equips.Length; k++)
            {
                item.Equips[k] = data.servant_equips[k];
            }
        }

        for (int i = 0; i < cmd.shape_count; i++)
        {
            host.ActiveServantShape(cmd.active_shape[i]);
        }

        for (int i = 0; i < cmd.summon_count; i++)
        {
            host.SummonServant(cmd.summon_info[i].tid, cmd.summon_info[i].location);
        }

        return 0;
    }

    /// <summary>
    /// 随从信息改变
    /// </summary>
    public static int On_GSCmd_SERVANT_INFO_CHANGE(UEGSCmd gsCmd)
    {
        UEGSS2CServantInfoChange cmd = gsCmd as UEGSS2CServantInfoChange;

        UEHostServant host = UEGlobal.GetHostServant();
        if (host == null)
        {
            return 0;
        }

        InfoServant data = cmd.servant;
        if (data == null)
        {
            return 0;
        }

        // isLevelUpgrade is taken before Level is overwritten; reversing the order would always
        // give false. For example, a stored level 4 and incoming level 5 gives true. An unknown
        // tid leaves item null and the flag false, but the dialogs below still refresh.
        bool isLevelUpgrade = false;
        UEHostServant.ServantItem item = host.GetServantItem(data.tid);
        if (item != null)
        {
            isLevelUpgrade = item.Level < data.level;
            item.Actived = true;
            item.StarNum = data.star_num;
            item.Level = data.level;
            item.Exp = data.exp;
            item.FightPower = data.fight_power;
            item.Attack = data.attack;
            item.Defence = data.defence;
            item.HP = data.hp;
            item.AttackFactor = data.attack_factor;
            item.HpFactor = data.hp_factor;
            item.DefenceFactor = data.defense_factor;

            for (int i = 0; i < data.skill_num; i++)
            {
                item.SetSkillPoint(data.skill_point[i].skill, data.skill_point[i].point);
            }

            item.Equips = data.servant_equips;
        }

        DlgServantInfo dlgInfo = UEGlobal.GetUIMan().GetDialog<DlgServantInfo>();
        if (dlgInfo != null)
        {
            dlgInfo.UpdateView(false);
        }

        DlgServantCollection dlgCollection = UEGlobal.GetUIMan().GetDialog<DlgServantCollection>();
        if (dlgCollection != null)
        {
            dlgCollection.UpdateView(false, true);
        }

        DlgServantExpStone dlgExp = UEGlobal.GetUIMan().GetDialog<DlgServantExpStone>();
        if (dlgExp != null)
        {
            dlgExp.UpdateItem(item);
        }

        // Only a real level rise triggers the host servant's level-up handling and the exp stone
        // dialog's result display with true.
        if (isLevelUpgrade)
        {
            if (UEGlobal.GetHostPlayer() != null &&
                UEGlobal.GetHostPlayer().Servant != null)
            {
                UEGlobal.GetHostPlayer().Servant.OnServantLevelUpgrade();
            }

            if (dlgExp != null)
            {
                dlgExp.ShowAddExpResult(data.tid, true);
            }
        }

        return 0;
    }

    /// <summary>
    /// 随从获得经验
    /// </summary>
    public static int On_GSCmd_SERVANT_GAIN_EXP(UEGSCmd gsCmd)
    {
        UEGSS2CServantGainExp cmd = gsCmd as UEGSS2CServantGainExp;

        UEHostServant host = UEGlobal.GetHostServant();
        if (host == null)
        {
            return 0;
        }

        // TID 为 0 时, 表示给所有的出战随从加经验
        List<uint> idlist = new List<uint>();
        if (cmd.tid != 0)
        {
            UEHostServant.ServantItem item = host.GetServantItem(cmd.tid);
            // An unknown single tid is logged, and the handler returns before any dialog is
            // touched.
            if (item == null)
            {
                UELogMan.LogError("ServantGainExp, cannot find servant: " + cmd.tid, LoggerFile.LF_DEFAULT);
                return 0;
            }

            item.Exp = item.Exp + cmd.exp_add;
            idlist.Add(item.GetID());
        }
        else
        {
            for (int i = 0; i < host.ArrSummonedServant.Length; i++)
            {
                UEHostServant.ServantItem item = host.ArrSummonedServant[i];
                if (item == null)
                {
                    continue;
                }

                item.Exp = item.Exp + cmd.exp_add;
                idlist.Add(item.GetID());
            }
        }

        DlgServantInfo dlgInfo = UEGlobal.GetUIMan().GetDialog<DlgServantInfo>();
        // The info dialog refreshes only when the servant it currently shows is one of those that
        // gained experience.
        if (dlgInfo != null && dlgInfo.Item != null)
        {
            for (int i = 0; i < idlist.Count; i++)
            {
                if (dlgInfo.Item.GetID() == idlist[i])
                {
                    dlgInfo.UpdateView(false);
                }
            }
        }

        DlgServantCollection dlgCollection = UEGlobal.GetUIMan().GetDialog<DlgServantCollection>();
        if (dlgCollection != null)
        {
            dlgCollection.UpdateView(false, true);
        }

        DlgServantExpStone dlgExpStone = UEGlobal.GetUIMan().GetDialog<DlgServantExpStone>();
        if (dlgExpStone != null)
        {
            // Per-servant result display happens only for a single-target gain. UpdateItemExp is
            // called in both cases and receives 0 for the gain to all summoned servants.
            if (cmd.tid != 0)
            {
                dlgExpStone.UpdateView();
                for (int i = 0; i < idlist.Count; i++)
                {
                    dlgExpStone.ShowAddExpResult(idlist[i], false);
                }
            }
            dlgExpStone.UpdateItemExp(cmd.tid);
        }

        return 0;
    }

    /// <summary>
    /// 服务器推送随从数据
    /// </summary>
    public static int On_GSCmd_SERVANT_PACKBACK(UEGSCmd gsCmd)
    {
        UEGSS2CServantPayback cmd = gsCmd as UEGSS2CServantPayback;

        return 0;
    }

    /// <summary>
    /// 解锁随从出战栏位返回
    /// </summary>
    public static int On_GSCmd_SERVANT_UNLOCK_SUMMON_LOCATION_RE(UEGSCmd gsCmd)
    {
        UEGSS2CServantUnlockSummonLocationRe cmd = gsCmd as UEGSS2CServantUnlockSummonLocationRe;

        // Checks the host servant first and the result code second; on success it stores the new
        // summon slot count, refreshes the slot dialog and shows a success tip.
        UEHostServant host = UEGlobal.GetHostServant();
        if (host == null)
        {
            return 0;
        }

        LANRAREL.GS_ERROR err = (LANRAREL.GS_ERROR)cmd.ret;
        if (err != LANRAREL.GS_ERROR.ERR_SUCCESS)
        {
            UEGlobal.NotifyGSError(err, null, false, DlgMsgBox.MB_STYLE.OK);
            return 0;
        }

        host.SummonLocationNum = cmd.location_num;
        DlgServantSummonSlot dlg = UEGlobal.GetUIMan().GetDialog<DlgServantSummonSlot>();
        if (dlg != null)
        {
            dlg.UpdateView();
        }

        UEGlobal.ShowNotify(UEGlobal.GetString("SERVANT_GET_NEW_SUMMON_SLOT"),
                            DlgTipMan.MessageType.SUCCES);
        return 0;
    }

    /// <summary>
    /// 出战随从返回
    /// </summary>
    public static int On_GSCmd_SERVANT_SUMMON_RE(UEGSCmd gsCmd)
    {
        UEGSS2CServantSummonRe cmd = gsCmd as UEGSS2CServantSummonRe;

        UEHostServant host = UEGlobal.GetHostServant();
        if (host == null)
        {
            return 0;
        }

        LANRAREL.GS_ERROR err = (LANRAREL.GS_ERROR)cmd.ret;
        if (err != LANRAREL.GS_ERROR.ERR_SUCCESS)
        {
            UEGlobal.NotifyGSError(err, null, false, DlgMsgBox.MB_STYLE.OK);
            return 0;
        }

        // Each returned entry places one servant tid into its slot location. The main and
        // collection dialogs then redraw, the collection including its summon view.
        for (int i = 0; i < cmd.count; i++)
        {
            host.SummonServant(cmd.summon_info[i].tid, cmd.summon_info[i].location);
        }

        DlgServantMain dlgMain = UEGlobal.GetUIMan().GetDialog<DlgServantMain>();
        if (dlgMain != null)
        {
            dlgMain.UpdateView();
        }

        DlgServantCollection dlgCollection = UEGlobal.GetUIMan().GetDialog<DlgServantCollection>();
        if (dlgCollection != null)
        {
            dlgCollection.UpdateView(false, false);
            dlgCollection.UpdateSummonView();
        }

        return 0;
    }

    /// <summary>
    /// 解锁随从外形
    /// </summary>
    public static int On_GSCmd_SERVANT_UNLOCK_SHAPE(UEGSCmd gsCmd)
    {
        UEGSS2CServantUnlockShape cmd = gsCmd as UEGSS2CServantUnlockShape;

        UEHostServant host = UEGlobal.GetHostServant();
        if (host == null)
        {
            return 0;
        }

        // Activates the unlocked shape on the host servant, refreshes the shape dialog, then shows
        // a special tip.
        host.ActiveServantShape(cmd.shape_id);

        DlgServantShape dlgShape = UEGlobal.GetUIMan().GetDialog<DlgServantShape>();
        if (dlgShape != null)
        {
            dlgShape.UpdateView();
        }

        UEGlobal.ShowNotify(UEGlobal.GetString("SERVANT_UNLOCK_FATE"),
                            DlgTipMan.MessageType.SPECIAL);
        return 0;
    }

    /// <summary>
    /// 升阶（升星）随从返回
    /// </summary>
    public static int On_GSCmd_SERVANT_UPGRADE_RE(UEGSCmd gsCmd)
    {
        UEGSS2CServantUpgradeRe cmd = gsCmd as UEGSS2CServantUpgradeRe;

        UEHostServant host = UEGlobal.GetHostServant();
        if (host == null)
        {
            return 0;
        }

        LANRAREL.GS_ERROR err = (LANRAREL.GS_ERROR)cmd.ret;
        if (err != LANRAREL.GS_ERROR.ERR_SUCCESS)
        {
            UEGlobal.NotifyGSError(err, null, false, DlgMsgBox.MB_STYLE.OK);
            return 0;
        }
        UEHostServant.ServantItem item = host.GetServantItem(cmd.tid);
        if (item != null)
        {
            // The message depends on Actived as it stands before the new star number is applied
            // below. An inactive servant gets the activation message plus a growth report of class
            // pet, state get, its tid as a string, and its current level.
            if (item.Actived)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("SERVANT_UPGRADE_SUCCESS"),
                                    DlgTipMan.MessageType.SPECIAL);
            }
            else
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("SERVANT_ACTIVE_SUCCESS"),
                                    DlgTipMan.MessageType.SPECIAL);
                //征服随从
                if (UEGlobal.GetHostServant() != null && UEGlobal.GetHostServant().GetServantItem(cmd.tid) != null)
                {
                    int classType = (int)USER_TRACE_ITEM_CLASS.US_TRACE_ITEM_CLASS_PET;
                    int state = (int)USER_TRACE_ITEM_STATETYPE.US_TRACE_ITEM_STATETYPE_GET;
                    string itemid = cmd.tid.ToString();
                    int lv = UEGlobal.GetHostServant().GetServantItem(cmd.tid).Level;
                    UEGrowthyMan.SendUserItemInfo((GROWTHY_USERITEM_CLASS)classType, (GROWTHY_USERITEM_STATETYPE)state, itemid, lv.ToString());
                }
                }
            }
        // The star number is stored for every successful reply, including when no local item was
        // found.
        host.SetServantStarNum(cmd.tid, cmd.star_num);

        DlgServantInfo dlgInfo = UEGlobal.GetUIMan().GetDialog<DlgServantInfo>();
        if (dlgInfo != null)
        {
            dlgInfo.UpdateView(cmd.tid, true);
        }

        DlgServantCollection dlgCollection = UEGlobal.GetUIMan().GetDialog<DlgServantCollection>();
        if (dlgCollection != null)
        {
            dlgCollection.UpdateView(false, true);
        }

        // Shape unlock checking runs after the star number is stored and the dialogs refresh.
        UEServantUitl.CheckUnlockServantShape(cmd.tid);
        return 0;
    }

    /// <summary>
    /// 随从提炼返回
    /// </summary>
    public static int On_GSCmd_REFINE_SERVANT_RE(UEGSCmd gsCmd)
    {
        UEGSS2CRefineServantRe cmd = gsCmd as UEGSS2CRefineServantRe;

        // On success it only tells the open info dialog that refining finished.
        LANRAREL.GS_ERROR err = (LANRAREL.GS_ERROR)cmd.res;
        if (err != GS_ERROR.ERR_SUCCESS)
        {
            UEGlobal.NotifyGSError(err, null, false, DlgMsgBox.MB_STYLE.OK);
            return 0;
        }

        DlgServantInfo dlg = UEGlobal.GetUIMan().GetDialog<DlgServantInfo>();
        if (dlg != null)
        {
            dlg.RefineRe();
        }
        return 0;
    }

    /// <summary>
    /// 随从装备操作返回
    /// </summary>
    public static int On_GSCmd_SERVANT_EQUIP_OP_RE(UEGSCmd gsCmd)
    {
        UEGSS2CServantEquipOpRe cmd = gsCmd as UEGSS2CServantEquipOpRe;

        LANRAREL.GS_ERROR err = (LANRAREL.GS_ERROR)cmd.result;
        if (err != GS_ERROR.ERR_SUCCESS)
        {
            UEGlobal.NotifyGSError(err, null, false, DlgMsgBox.MB_STYLE.OK);
            return 0;
        }

        // Dispatches on op_type to the matching equip dialog callback. An upgrade_result of 0 is
        // passed as true. Any other op_type does nothing.
        if (cmd.op_type == UEServantDef.SERVANT_OP_TYPE.UPGRADE)
        {
            DlgServantEquip dlg = UEGlobal.GetUIMan().GetDialog<DlgServantEquip>();
            if (dlg != null)
            {
                dlg.UpgradeRe(cmd.servant_id, cmd.servant_equip_mask, cmd.upgrade_result == 0);
            }
        }
        else if (cmd.op_type == UEServantDef.SERVANT_OP_TYPE.INLAY)
        {
            DlgServantEquip dlg = UEGlobal.GetUIMan().GetDialog<DlgServantEquip>();
            if (dlg != null)
            {
                dlg.InlayRe(cmd.servant_id, cmd.servant_equip_mask, cmd.equip_index);
            }
        }
        else if (cmd.op_type == UEServantDef.SERVANT_OP_TYPE.UNLAY)
        {
            DlgServantEquip dlg = UEGlobal.GetUIMan().GetDialog<DlgServantEquip>();
            if (dlg != null)
            {
                dlg.UnlayRe(cmd.servant_id, cmd.servant_equip_mask);
            }
        }
        return 0;
    }

    /// <summary>
    /// 随从装备分解返回
    /// </summary>
    public static int On_GSCmd_SERVANT_EQUIP_DECOMPOSE_RE(UEGSCmd gsCmd)
    {
        // No result code is read: both the decompose dialog and the equip dialog are told
        // decomposition finished, whatever the server answered.
        UEGSS2CServantEquipDecomposeRe cmd = gsCmd as UEGSS2CServantEquipDecomposeRe;
        //保持服务器数据和客户端一致，所以当分解失败，也刷新界面

        DlgServantEquipDecompose dlg = UEGlobal.GetUIMan().GetDialog<DlgServantEquipDecompose>();
        if (dlg != null)
        {
            dlg.DecomposeRe();
        }
        DlgServantEquip dlg1 = UEGlobal.GetUIMan().GetDialog<DlgServantEquip>();
        if (dlg1 != null)
        {
            dlg1.DecomposeRe();
        }
        return 0;
    }

    public static void RegistGSCmdServant(UEGSCmdHandler handler)
    {
        if (handler == null)
        {
            return;
        }

        // The IDs are matched to arrHandler by index. For example, arrID[7] is 217 and binds
        // On_GSCmd_SERVANT_UPGRADE_RE. Both arrays must stay the same length and order: the loop
        // runs over arrID.Length, so an extra ID with no matching handler would index past the end
        // of arrHandler.
        int[] arrID =
        {
            210,
            211,
            212,
            213,
            214,
            215,
            216,
            217,
            218,
            219,
            373,
            374
        };

        UEGSCmdHandler.GSCmdHandler[] arrHandler =
        {
            On_GSCmd_PLAYER_CHANGE_SERVANT_SHAPE,
            On_GSCmd_SERVANT_DATA,
            On_GSCmd_SERVANT_INFO_CHANGE,
            On_GSCmd_SERVANT_GAIN_EXP,
            On_GSCmd_SERVANT_PACKBACK,
            On_GSCmd_SERVANT_UNLOCK_SUMMON_LOCATION_RE,
            On_GSCmd_SERVANT_SUMMON_RE,
            On_GSCmd_SERVANT_UPGRADE_RE,
            On_GSCmd_SERVANT_UNLOCK_SHAPE,
            On_GSCmd_REFINE_SERVANT_RE,
            On_GSCmd_SERVANT_EQUIP_OP_RE,
            On_GSCmd_SERVANT_EQUIP_DECOMPOSE_RE,
        };

        for (int i = 0; i < arrID.Length; i++)
        {
            handler.RegisterCmdHandler(arrID[i], arrHandler[i]);
        }
    }
}
