/*
 * Applies server messages about the player's own character to the client: position, death,
 * experience, stats, skills, cooldowns, mounts, wings, currency, reputation and several upgrade
 * systems. Each handler casts the incoming UEGSCmd to one concrete message type, fetches the
 * relevant manager or player object from UEGlobal, writes the new values into it, and then
 * refreshes whichever dialogs are open. Some handlers also send analytics events through
 * UEGrowthyMan or reply to the server through UEC2SCmd. RegistGSCmdHost binds each command id to
 * its handler, and that table is the only route by which the private handlers are reached. The
 * class keeps no state of its own; all shared state lives in the UEGlobal singletons.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using LANRAREL;

/// <summary>
/// Has no fields. Each handler re-reads the UEGlobal accessors when it runs, so if a manager is
/// missing at that moment the handler skips the part that needs it. Most handlers then still return
/// CSERR_SUCCEED.
/// </summary>
public class UEGSCmdHost
{

    #region 收包消息

    #region 玩家消息
    //主角坐标
    public static int On_GSCmd_NOTIFY_HOST_POS(UEGSCmd gsCmd)
    {
        // RegistGSCmdHost binds this handler to GS_CMD_NOTIFY_HOST_POS, and the as-cast relies on
        // that id always carrying a UEGSS2CNotifyHostPos. With any other payload, cmd would be
        // null and the field reads below would throw.
        UEGSS2CNotifyHostPos cmd = gsCmd as UEGSS2CNotifyHostPos;

        UEGameRun game_run = UEGlobal.GetGameRun();
        // If no game-run object exists yet, the position message is dropped entirely: no move and
        // no analytics event. The handler still reports success.
        if (game_run != null)
        {
            // The move is handed to the game run first, so the analytics event below is only sent
            // after OnCmdHstGoto has run for this message.
            game_run.OnCmdHstGoto(cmd);

            //埋点
            if (cmd.reason.Equals(0))    //0-set pos
            {
                // Builds the play-end analytics record. ULV and ULVS both hold the current host
                // level as text, PlayedStage holds the instance id from the message, and the event
                // is tagged MAP_ENTER in FIELD_PLAY mode.
                UEPlayEndParam param = new UEPlayEndParam();
                param.ULV = UEGlobal.GetHostPlayerLevel().ToString();
                param.ULVS = UEGlobal.GetHostPlayerLevel().ToString();
                param.PlayedStage = cmd.inst_id.ToString();
                param.LTG = GROWTHY_PLAYEND_TAG.MAP_ENTER.ToString();
                param.Mod = GROWTHY_PLAYEND_GMOD.FIELD_PLAY;
                UEGrowthyMan.SendGrowthyPlayEndEvent(param);
            }
        }

        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }
    //通知主角停止攻击
    public static int On_GSCmd_NOTIFY_HOST_STOP_ATTACK(UEGSCmd gsCmd)
    {
        UEGSS2CHostStopAttack cmd = gsCmd as UEGSS2CHostStopAttack;

        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }

    //主角死亡
    public static int On_GSCmd_NOTIFY_HOST_DIED(UEGSCmd gsCmd)
    {
        // The death is applied to the host object before any UI work. The killer id and the
        // autoRevive flag go to Killed unchanged.
        UEGSS2CHostDied cmd = gsCmd as UEGSS2CHostDied;

        UEHostPlayer host_player = UEGlobal.GetHostPlayer();
        if (host_player != null)
        {
            host_player.Killed(cmd.idKiller, cmd.autoRevive);
        }

        //显示 DLG_REVIVE 复活提示框，显示 杀手 名字
        if (!cmd.autoRevive)
        {
            //查找杀手NPC\玩家(怪物身上已挂接调试信息，不需要再在杀手上挂一遍)
            string name = string.Empty;
            // The killer id is tried first as an NPC and only then as a player, so an id found in
            // the NPC manager never reaches the player lookup. If neither manager knows the id,
            // the name stays string.Empty.
            if (UEGlobal.GetNPCMan().GetNPC(cmd.idKiller) != null)
            {
                name = UEGlobal.GetNPCMan().GetNPC(cmd.idKiller).Name;
            }
            else if (UEGlobal.GetPlayerMan().GetPlayer(cmd.idKiller) != null)
            {
                name = UEGlobal.GetPlayerMan().GetPlayer(cmd.idKiller).Name;
            }
            //如果有名字的，说明是玩家/NPC，打开对话框，揭示姓名
            DlgRevive dlg = UEGlobal.GetUIMan().OpenDialog<DlgRevive>(false);
            if (dlg != null)
            {
                dlg.SetName(name);
            }
        }

        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }

    //主角或其它玩家获得经验
    public static int On_GSCmd_RECEIVE_EXP(UEGSCmd gsCmd)
    {
        // Uses a direct cast, not as. A payload of the wrong type throws InvalidCastException here
        // instead of yielding a null cmd.
        UEGSS2CReceiveExp clt_cmd = (UEGSS2CReceiveExp)gsCmd;

        UEHostPlayer host = UEGlobal.GetHostPlayer();

		// League activity only hears about experience whose reason byte is Period_TASK, and only
		// when a league activity manager exists. It receives both the amount and the message's
		// param.
		if (clt_cmd.reason == (byte)UENetDef.ByteReceiveExpReason.Period_TASK
            && UEGlobal.GetLeagueActivityMan() != null) 
		{
			UEGlobal.GetLeagueActivityMan().OnReceiveTaskExp(clt_cmd.exp,clt_cmd.param);
		}

        if (clt_cmd.reason == (byte)UENetDef.ByteReceiveExpReason.COMPENSATE_EXP)// = 24,	//补偿经验
        {
            // For compensation experience, the compensation manager is told to run
            // GetCompensation. The amount itself is not passed to it; it is applied by the switch
            // below like any other gain.
            UEExpCompensationMan man = UEGlobal.GetExpCompensation();
            if (man != null)
            {
                man.GetCompensation();
            }
        }

        //取得经验对话框
        DlgCommonExp dlg = UEGlobal.GetUIMan().OpenDialog<DlgCommonExp>(false);

        // ReceiveExp is given host.ExtProp.exp before the switch below adds this message's amount.
        // The dialog therefore sees the pre-gain total, the gain inside clt_cmd, and the current
        // level.
        if (dlg != null && host != null && host.ExtProp != null)
        {
            dlg.ReceiveExp(clt_cmd, host.ExtProp.exp, host.Level);
        }

        // The progress dialog is only fetched, never opened. If it exists but is hidden while the
        // exp dialog's _largeExp animation is playing, it is shown and marked Once. Its label in
        // the main window is turned off whenever DlgMain is missing or hidden.
        DlgExpProgress incExp = UEGlobal.GetUIMan().GetDialog<DlgExpProgress>();
        if (incExp != null)
        {
            if (!incExp.IsShow() && dlg != null && dlg._largeExp != null)
            {
                if (dlg._largeExp.IsPlaying)
                {
                    incExp.Show();
                    incExp.Once = true;
                }
            }
            DlgMain main = UEGlobal.GetUIMan().GetDialog<DlgMain>();
            if (main == null || !main.IsShow())
            {
                incExp.ShowLabelInMain(false);
            }
        }

        if (host != null && host.ExtProp != null)
        {
            // The expType field picks the counter that grows. Hero exp is added to ExtProp.exp and
            // store exp is added to StoreExp; an unmatched value leaves both alone.
            switch (clt_cmd.expType)//exp type:	0-->角色经验     1-->储备经验   2-->军衔经验
            {
                case (int)UENetDef.ExpType.EXP_TYPE_HERO_EXP:
                    {
                        // At or above the level cap, the full-exchange red point lights only on
                        // the gain that crosses the limit. Example: maxExp 1000, nowExp 900, gain
                        // 150 gives 900 < 1000 and 1050 >= 1000, so it lights. With nowExp already
                        // 1000 the first test fails, so a later gain does not light it again.
                        if (host.Level >= UEGlobal.GetPlayerMaxLevelLimit())      //全额领取提示
                        {
                            long nowExp = 0, maxExp = 0;
                            UEPlayerUtil.GetExp(out nowExp, out maxExp);
                            if (nowExp < maxExp && nowExp + clt_cmd.exp >= maxExp)
                            {
                                UEGlobal.GetRedPointMan().ShowNewRedPoint(UERedPointMan.RedPointNewType.FullExpExchange, true);
                            }
                        }
                        // The sum is written after the red-point test, so the test's own GetExp
                        // call runs before this message's amount is stored here.
                        host.ExtProp.exp += clt_cmd.exp;
                        break;
                    }
                case (int)UENetDef.ExpType.EXP_TYPE_STORE_EXP:
                    {
                        host.StoreExp += clt_cmd.exp;
                        break;
                    }
                case (int)UENetDef.ExpType.EXP_TYPE_RANK_EXP:
                    {
                        break;
                    }
            }
        }

        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }

    //取消选中
    public static int On_GSCmd_UNSELECT(UEGSCmd gsCmd)
    {
        UEGSS2CUnselect cmd = gsCmd as UEGSS2CUnselect;

        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host != null)
        {
            // Selection is reset by passing 0 to SetSelTarget, the same setter
            // On_GSCmd_SELECT_TARGET calls with the server's idTarget.
            host.SetSelTarget(0);
        }

        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }
    //选中目标
    public static int On_GSCmd_SELECT_TARGET(UEGSCmd gsCmd)
    {
        UEGSS2CSelectTarget cmd = gsCmd as UEGSS2CSelectTarget;

        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host != null)
        {
            // The target id from the server replaces whatever the host had selected, without
            // checking that an object with that id is known locally.
            host.SetSelTarget(cmd.idTarget);
        }

        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }
    //主角扩展属性
    public static int On_GSCmd_Own_Ext_Prop(UEGSCmd gsCmd)
    {
        UEGSS2COwnExtProp clt_cmd = gsCmd as UEGSS2COwnExtProp;

        UEHostPlayer host = UEGlobal.GetHostPlayer();

        if (host != null)
        {
            // Runs before host.OnMsgSetExtentProp(clt_cmd), so the stored host values it compares
            // against are read before that call handles the message. Moving it after that call
            // would change what the increase tips compare.
            HandlePlayerPropInc(clt_cmd);

            host.OnMsgSetExtentProp(clt_cmd);

            // ShowRevive is called on every extended-property update while a host exists, not only
            // on death-related ones.
            host.ShowRevive();

            UEBloodArenaMan instance = UEGlobal.GetBloodArenaMan();
            // Inside the blood arena, a dead host gets the 3v3 death dialog. It is opened when it
            // does not exist yet and shown again when it exists but is hidden, so repeated updates
            // while dead do not stack dialogs.
            if (instance != null && instance.IsInBloodArenaInstance())
            {
                if (host.IsDead())
                {
                    DlgVision3V3Death tip = UIManager.Instance.GetDialog<DlgVision3V3Death>();
                    if (tip == null)
                    {
                        UIManager.Instance.OpenDialog<DlgVision3V3Death>(false);
                    }
                    else if (!tip.IsShow())
                    {
                        tip.Show();
                    }
                }
            }
        }

        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }

    //添加：主角&&宠物属性变化提示
    static void HandlePlayerPropInc(UEGSS2COwnExtProp cmd)
    {
        // Builds the floating "stat went up" tips by pairing each stored host value with the
        // matching value in the incoming message. Only rises are kept, and the finished list goes
        // to the tip tween manager in one AddTween call.
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host == null || cmd == null)
        {
            return;
        }
        // While ExtProp.IsInited is false, no tips are built, whatever the message holds.
        if (!host.ExtProp.IsInited)
        {
            return;
        }

        // The server's diffTip flag gates the whole comparison; a value of 0 means no tips for
        // this update.
        if (cmd.diffTip == 0)
        {
            return;
        }

        List<DlgTipProp.PlayerPropInc> incList = new List<DlgTipProp.PlayerPropInc>();
        AddProp(incList, host.MaxHP, cmd.maxHp, "HOST_PROP_MAX_HP", true);
        // This compares the spread of the damage range, dmgHigh minus dmgLow. Example: stored
        // 10..20 and new 12..26 give spreads 10 and 14, so a +4 tip under HOST_PROP_DMG_HIGH.
        AddProp(incList, host.ExtProp.dmgHigh - host.ExtProp.dmgLow, cmd.dmgHigh - cmd.dmgLow, "HOST_PROP_DMG_HIGH", true);
        // This compares the midpoint of the damage range, (high + low) * 0.5. With the same
        // numbers as above, the midpoints are 15 and 19, so a +4 tip under HOST_PROP_DMG_LOW.
        AddProp(incList, (host.ExtProp.dmgHigh + host.ExtProp.dmgLow) * 0.5f, (cmd.dmgHigh + cmd.dmgLow) * 0.5f, "HOST_PROP_DMG_LOW", true);

        // The five propDmg slots are read by fixed index 0..4, each paired with its own string
        // key. The incoming array must therefore hold at least five entries, or indexing throws.
        AddProp(incList, host.ExtProp.propDmg[0], cmd.propDmg[0], "HOST_PROP_DMG_WATER", true);
        AddProp(incList, host.ExtProp.propDmg[1], cmd.propDmg[1], "HOST_PROP_DMG_FIRE", true);
        AddProp(incList, host.ExtProp.propDmg[2], cmd.propDmg[2], "HOST_PROP_DMG_WIND", true);
        AddProp(incList, host.ExtProp.propDmg[3], cmd.propDmg[3], "HOST_PROP_DMG_BRIGHT", true);
        AddProp(incList, host.ExtProp.propDmg[4], cmd.propDmg[4], "HOST_PROP_DMG_DARK", true);

        AddProp(incList, host.ExtProp.def, cmd.def, "HOST_PROP_DEF", true);
        AddProp(incList, host.ExtProp.attack, cmd.attack, "HOST_PROP_ATTACK", true);
        AddProp(incList, host.ExtProp.armor, cmd.armor, "HOST_PROP_ARMOR", true);

        AddProp(incList, host.ExtProp.luckDmgRate, cmd.luckDmgRate, "HOST_PROP_LUCK_DMG_RATE", true);
        AddProp(incList, host.ExtProp.critRate, cmd.critRate, "HOST_PROP_CRIT_RATE", true);
        AddProp(incList, host.ExtProp.impairCritRate, cmd.impairCritRate, "HOST_PROP_IMPAIR_CRIT_RATE", true);
        AddProp(incList, host.ExtProp.critDmgRatio, cmd.critDmgRatio, "HOST_PROP_CRIT_DMG_RATIO", true);
        AddProp(incList, host.ExtProp.impairCritDmgRatio, cmd.impairCritDmgRatio, "HOST_PROP_IMPAIR_CRIT_DMG_RATIO", true);

        // The two hpGen entries are passed with isSpeed true, and index 1 is added before index 0.
        // The tips enter the list, and AddTween, in that order.
        AddProp(incList, host.ExtProp.hpGen[1], cmd.hpGen[1], "HOST_PROP_HP_GEN1", true, true);
        AddProp(incList, host.ExtProp.hpGen[0], cmd.hpGen[0], "HOST_PROP_HP_GEN0", true, true);

        // Master and resist values pass isInt false, so AddProp marks their tips as percentages.
        // The master and resist arrays are also indexed 0..4.
        AddProp(incList, host.ExtProp.master[0], cmd.master[0], "HOST_PROP_MATSTER_WATER", false);
        AddProp(incList, host.ExtProp.master[1], cmd.master[1], "HOST_PROP_MATSTER_FIRE", false);
        AddProp(incList, host.ExtProp.master[2], cmd.master[2], "HOST_PROP_MATSTER_WIND", false);
        AddProp(incList, host.ExtProp.master[3], cmd.master[3], "HOST_PROP_MATSTER_BRIGHT", false);
        AddProp(incList, host.ExtProp.master[4], cmd.master[4], "HOST_PROP_MATSTER_DARK", false);

        AddProp(incList, host.ExtProp.resist[0], cmd.resist[0], "HOST_PROP_RESIST_WATER", false);
        AddProp(incList, host.ExtProp.resist[1], cmd.resist[1], "HOST_PROP_RESIST_FIRE", false);
        AddProp(incList, host.ExtProp.resist[2], cmd.resist[2], "HOST_PROP_RESIST_WIND", false);
        AddProp(incList, host.ExtProp.resist[3], cmd.resist[3], "HOST_PROP_RESIST_BRIGHT", false);
        AddProp(incList, host.ExtProp.resist[4], cmd.resist[4], "HOST_PROP_RESIST_DARK", false);

        // The list order follows the order of these calls, so reordering them reorders the tips
        // handed to AddTween.
        AddProp(incList, host.ExtProp.rout, cmd.rout, "HOST_PROP_ROUT", true);
        AddProp(incList, host.ExtProp.block, cmd.block, "HOST_PROP_BLOCK", true);
        AddProp(incList, host.ExtProp.impale, cmd.impale, "HOST_PROP_IMPALE", true);

        AddProp(incList, host.ExtProp.fortitude, cmd.fortitude, "HOST_PROP_FORTITUDE", true);
        AddProp(incList, host.ExtProp.strength, cmd.strength, "HOST_PROP_STRENGTH", true);
        AddProp(incList, host.ExtProp.agility, cmd.agility, "HOST_PROP_AGILITY", true);
        AddProp(incList, host.ExtProp.intelligence, cmd.intelligence, "HOST_PROP_INTELLIGENCE", true);
        AddProp(incList, host.ExtProp.belief, cmd.belief, "HOST_PROP_BELIEF", true);
        AddProp(incList, host.ExtProp.constitution, cmd.constitution, "HOST_PROP_CONSTITUTION", true);

        AddProp(incList, host.ExtProp.attack_master, cmd.attack_master, "HOST_PROP_ATTACK_MASTER", false);
        AddProp(incList, host.ExtProp.attack_resist, cmd.attack_resist, "HOST_PROP_ATTACK_RESISTER", false);

        if (incList == null || incList.Count <= 0)
        {
            return;
        }

        // Reached only when at least one stat rose. If the tip tween manager is missing, the built
        // list is simply discarded.
        if (UEGlobal.GetTipTweenMan() != null)
        {
            UEGlobal.GetTipTweenMan().AddTween(UETipTweenMan.TipTweenType.Prop, incList);
        }
    }

    public static void AddProp(List<DlgTipProp.PlayerPropInc> incList, float oldValue, float newValue, string name, bool isInt, bool isSpeed = false)
    {
        // The tip amount is the new value minus the old. Example: old 100, new 130 gives a +30
        // tip. Equal or lower values (130 to 130, or 130 to 120) give zero or less, and nothing is
        // added.
        float incValue = (newValue - oldValue);
        if (incValue <= 0.0f)
        {
            return;
        }

        DlgTipProp.PlayerPropInc inc = new DlgTipProp.PlayerPropInc();
        inc.num = incValue;
        // The display name comes from the string table via the key passed in. inc.isPercent is the
        // opposite of isInt, and isSpeed is copied as given.
        inc.name = UEGlobal.GetString(name);
        inc.isPercent = (!isInt);
        inc.isSpeed = isSpeed;
        incList.Add(inc);
    }

    #endregion

    #region 技能消息
    //主角技能数据
    public static int On_GSCmd_Host_Skill_Data(UEGSCmd gsCmd)
    {
        UEGSS2CHostSkillData clt_cmd = gsCmd as UEGSS2CHostSkillData;

        UEHostUser host = UEGlobal.GetHostUser();
        if (host != null)
        {
            // The same skillData list seeds four managers: the user skill manager, passive, blood
            // and league. Each is null-checked on its own, so a missing one does not stop the
            // others from being filled.
            host.UserSkillMan.InitSkillMap(clt_cmd.skillData);
        }
        UEPassiveSkillMan man = UEGlobal.GetPassiveSkillMan();
        if (man != null)
        {
            man.InitSkillMap(clt_cmd.skillData);
        }
        UESkillBloodMan bloodMan = UEGlobal.GetSkillBloodMan();
        if (bloodMan != null)
        {
            bloodMan.InitSkillMap(clt_cmd.skillData);
        }
        UESkillLeagueMan lMan = UEGlobal.GetSkillLeagueMan();
        if (lMan != null)
        {
            lMan.InitSkillMap(clt_cmd.skillData);
        }
        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }

    //主角学习的技能
    public static int On_GSCmd_Host_Learn_Skill(UEGSCmd gsCmd)
    {
        UEGSS2CHostLearnSkill clt_cmd = gsCmd as UEGSS2CHostLearnSkill;

        // Only a ret of 0 does anything. Any other value skips the managers, the dialogs and the
        // analytics event, and success is still returned.
        if (clt_cmd.ret == 0)
        {
            //主角技能管理
            UEHostUser host = UEGlobal.GetHostUser();
            if (host != null)
            {
                // Analytics item event for a skill unlock: ITEM_ID is the skill id, the count is
                // always 1, and ILV carries real_level as text.
                UEItemParam param = new UEItemParam();
                param.TAG = GROWTHY_ITEM_TAG.CHANGE;	//商品获得
                param.CAT = GROWTHY_ITEM_ICAT.SKILL;
                param.RSLT = GROWTHY_ITEM_RSLT.SUCCESS;
                param.RSN = GROWTHY_ITEM_RSN.G_UNLOCK_SKILL_TREE;
                param.ITEM_ID = clt_cmd.skill_id.ToString();
                param.ITEM_C = 1;
                param.ITEM_NM = "SKILL";
                param.ILV = clt_cmd.real_level.ToString();
                // The skill is looked up before OnHostLearnSkill runs, so ILV_S holds the base
                // level read before this learn is applied. It is "0" when UserSkillMan has no
                // entry for the skill yet.
                UESkill skill = host.UserSkillMan.GetSkill(clt_cmd.skill_id);
                if (skill != null)
                {
                    int baseLevel = skill.GetBaseLevel();
                    param.ILV_S = baseLevel.ToString();
                }
                else
                {
                    param.ILV_S = "0";
                }

                UEGrowthyMan.SendGrowthyItemEvent(param);

                // The local skill record is updated with base_level, not with the real_level sent
                // to analytics above.
                host.UserSkillMan.OnHostLearnSkill(clt_cmd.skill_id, clt_cmd.base_level);
            }
            SkillsMan man = UEGlobal.GetSkillMan();
            if (man != null)
            {
                //如果是被动技能
                if (man.IsPassiveSkill(clt_cmd.skill_id))
                {
                    //更新被动技能管理
                    DlgSkillPassive dlg = UEGlobal.GetUIMan().GetDialog<DlgSkillPassive>();
                    if (dlg != null)
                    {
                        UEPassiveSkillMan userMan = UEGlobal.GetPassiveSkillMan();
                        if (userMan != null)
                        {
                            userMan.LearnSkillRe(clt_cmd.skill_id, clt_cmd.base_level);
                        }
                        dlg.PlayUpgradeEffect(clt_cmd.skill_id);
                        dlg.UpdateShow();
                    }
                    DlgSkillBlood dlg1 = UEGlobal.GetUIMan().GetDialog<DlgSkillBlood>();
                    if (dlg1 != null)
                    {
                        UESkillBloodMan userMan = UEGlobal.GetSkillBloodMan();
                        if (userMan != null)
                        {
                            userMan.LearnSkillRe(clt_cmd.skill_id, clt_cmd.base_level);
                        }
                        dlg1.PlayUpgradeEffect(clt_cmd.skill_id);
                        dlg1.UpdateShow();
                    }
                    //血脉技能管理
                    DlgLeagueSkill dlg3 = UEGlobal.GetUIMan().GetDialog<DlgLeagueSkill>();
                    if (dlg3 != null)
                    {
                        UESkillLeagueMan userMan = UEGlobal.GetSkillLeagueMan();
                        if (userMan != null)
                        {
                            userMan.LearnSkillRe(clt_cmd.skill_id, clt_cmd.base_level);
                        }
                        dlg3.PlayUpgradeEffect(clt_cmd.skill_id);
                        // The league dialog is refreshed with UpdateShow(false), unlike the
                        // passive and blood dialogs, which use the no-argument overload.
                        dlg3.UpdateShow(false);
                    }

                }
                else if (man.IsRuneSkill(clt_cmd.skill_id))
                {
                    // A rune skill is recorded in the rune manager whether or not any skill dialog
                    // is open, unlike the passive branch above.
                    UESkillRuneMan runeMan = UEGlobal.GetSkillRuneMan();
                    if (runeMan != null)
                    {
                        runeMan.LearnSkill(clt_cmd.skill_id, clt_cmd.base_level);
                    }

                    // The skill guide is triggered only at base level 1, and only when the
                    // help-hint manager exists and allows skill guiding.
                    if (clt_cmd.base_level == 1
                        && UEGlobal.GetHelpHintMan() != null
                        && UEGlobal.GetHelpHintMan().CanGuideSkill)
                    {
                        UEGlobal.GetHelpHintMan().SetGuideSkill(clt_cmd.skill_id);
                    }
                }

                //否则
                //更新 技能组装对话框
                DlgSkillActive dlg2 = UEGlobal.GetUIMan().GetDialog<DlgSkillActive>();
                // The active-skill dialog is refreshed after every successful learn, whether the
                // skill was passive, rune or neither, as long as a SkillsMan exists.
                if (dlg2 != null)
                {
                    dlg2.PlayUpgradeEffect(clt_cmd.skill_id);
                    dlg2.UpdateShow();
                }
            }
        }

        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }

    //停止施放技能
    public static int On_GSCmd_Stop_Skill(UEGSCmd gsCmd)
    {
        UEGSS2CStopSkill clt_cmd = gsCmd as UEGSS2CStopSkill;

        //主角停
        if (clt_cmd.who == UEGlobal.GetHostPlayerID())
        {
            UEHostPlayer host = UEGlobal.GetHostPlayer();
            if (host != null)
            {
                host.OnGSCmdStopSkill(clt_cmd);
            }
        }
        //玩家停
        else if (UENetDef.IsPlayerID(clt_cmd.who))
        {
            UEElsePlayer elsePlayer = UEGlobal.GetElsePlayer(clt_cmd.who, 0);
            if (elsePlayer != null)
            {
                elsePlayer.OnGSCmdStopSkill(clt_cmd);
            }
        }
        //NPC停
        else if (UENetDef.IsNPCID(clt_cmd.who))
        {
            UENPC npc = UEGlobal.GetNPC(clt_cmd.who, 0);
            if (npc != null)
            {
                npc.OnGSCmdStopSkill(clt_cmd);
            }
        }

        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }
    //主角技能冷却时间数据
    public static int On_GSCmd_CoolDown_Data(UEGSCmd gsCmd)
    {
        UEGSS2CCoolDownData clt_cmd = gsCmd as UEGSS2CCoolDownData;

        UEHostUser host = UEGlobal.GetHostUser();
        // The host user and its cooldown manager are both resolved here. If either is missing, the
        // handler returns CSERR_FAIL instead of success.
        UEHostCoolTime coolTime = host == null ? null : host.CoolTimeMan;
        if (coolTime == null)
        {
            return (int)CS_ERROR_DEF.CSERR_FAIL;
        }

        // The loop runs clt_cmd.count times and indexes itemList directly, so itemList must hold
        // at least count entries. Each entry overwrites the cooldown of its idx with the current
        // and maximum times.
        for (int i = 0; i < clt_cmd.count; i++)
        {
            UEGSS2CCoolDownData.item item = clt_cmd.itemList[i];
            coolTime.SetCoolTime(item.idx, item.cdTime, item.maxCDTime);
        }

        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }
    //设置技能冷却时间
    public static int On_GSCmd_Set_CoolDown(UEGSCmd gsCmd)
    {
        UEGSS2CSetCoolDown clt_cmd = gsCmd as UEGSS2CSetCoolDown;

        UEHostUser host = UEGlobal.GetHostUser();
        UEHostCoolTime coolTime = host == null ? null : host.CoolTimeMan;
        if (coolTime == null)
        {
            return (int)CS_ERROR_DEF.CSERR_FAIL;
        }

        // A single cooldown update passes cdTime as both the remaining and the maximum time, so
        // the cooldown restarts from full. Example: cdTime 5000 sets 5000 of 5000.
        coolTime.SetCoolTime(clt_cmd.idx, clt_cmd.cdTime, clt_cmd.cdTime);

        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }
    //通知封印状态信息
    public static int On_GSCmd_Notify_Seal(UEGSCmd gsCmd)
    {
        UEGSS2CHostNotifySeal cmd = gsCmd as UEGSS2CHostNotifySeal;

        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host != null)
        {
            // The whole state bit set is replaced by the server's value, not merged, so bits
            // absent from the message are cleared.
            host.States = cmd.hostStateFlag;
            if (host.DoHaveState((uint)SealState.ST_SEAL) || host.DoHaveState((uint)SealState.ST_FORBAD_ATK))
            {
                // The controlled event fires only if the FSM is not already in the controlled
                // state. A second seal message therefore does not re-enter that state.
                UEHostStateControlled stateControlled = host.FSM.GetCurStateAs_Controlled();
                if (stateControlled == null)
                {
                    host.FSM.OnEvent(EVENT_ID.EVENT_CONTROLLED);
                }
            }
        }

        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }
    //解除封印状态
    public static int On_GSCmd_Dispel_Seal(UEGSCmd gsCmd)
    {
        UEGSS2CHostDispelSeal cmd = gsCmd as UEGSS2CHostDispelSeal;

        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host != null)
        {
            // Releasing a seal only rewrites the state bits; no FSM event is raised here.
            host.States = cmd.hostStateFlag;
        }

        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }
    //切换移速
    public static int On_GSCmd_Update_Self_Speed(UEGSCmd gsCmd)
    {
        UEGSS2CUpdateSelfSpeed cmd = gsCmd as UEGSS2CUpdateSelfSpeed;

        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host != null && host.ExtProp != null)
        {
            // All three speeds are overwritten together from one message. A host without ExtProp
            // ignores the message.
            host.ExtProp.runSpeed = cmd.speed;
            host.ExtProp.mountSpeed = cmd.mount_speed;
            host.ExtProp.flySpeed = cmd.fly_speed;
        }

        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }
    #endregion

    #region QTE
    //玩家QTE通知
    public static int On_GSCmd_PLAYER_QTE_NOTIFY(UEGSCmd gsCmd)
    {
        UEGSS2CPlayerQTENotify cmd = gsCmd as UEGSS2CPlayerQTENotify;

        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host != null)
        {
            host.OnCmdQteNotify(cmd);
        }

        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }
    #endregion

    #region 换装系统
    //主角皮肤数据
    public static int On_GSCmd_Player_Skin_Data(UEGSCmd gsCmd)
    {
        UEGSS2CPlayerSkinData cmd = (UEGSS2CPlayerSkinData)gsCmd;

        UEHostUserSkin man = UEGlobal.GetUserSkin();
        if (man != null)
        {
            // Skin data is stored before OnAllDataReady and the user-info analytics call run, so
            // both run with this message's skins already in place.
            man.SetSkinData(cmd);
        }

        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host != null)
        {
            host.OnAllDataReady();
            UEGrowthyMan.SendUserInfo();
        }

        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }

    //主角解锁皮肤
    public static int On_GSCmd_Player_Unlock_Skin(UEGSCmd gsCmd)
    {
        UEGSS2CPlayerUnlockSkin cmd = (UEGSS2CPlayerUnlockSkin)gsCmd;
        UEHostUserSkin man = UEGlobal.GetUserSkin();
        if (man != null)
        {
            // The unlock and its end time go to the skin manager first, and then an open skin
            // dialog redraws from that manager.
            man.OnMsgUnlockSkin(cmd.skin_id, cmd.end_time);
        }
        DlgSkin dlg = UEGlobal.GetUIMan().GetDialog<DlgSkin>();
        if (dlg != null)
        {
            dlg.UpdateView();
        }
        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }
    #endregion

    #region 坐骑系统
    //坐骑信息发生变更
    public static int On_GSCmd_Mount_Info(UEGSCmd gsCmd)
    {
        UEGSS2CMountInfo cmd = (UEGSS2CMountInfo)gsCmd;
        UEHostMount host = UEGlobal.GetHostMount();
        if (host != null)
        {
            // A positive switch_tid becomes the active mount before OnMsgMountInfo runs, so that
            // call already sees the new ActiveMount. Zero or negative leaves the active mount
            // unchanged.
            if (cmd.switch_tid > 0)
            {
                host.ActiveMount = (uint)cmd.switch_tid;
            }
            host.OnMsgMountInfo(cmd);
        }

        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }

    //坐骑解锁
    public static int On_GsCmd_Mount_Unlock(UEGSCmd gsCmd)
    {
        UEGSS2CMountUnlock cmd = (UEGSS2CMountUnlock)gsCmd;
        UEHostMount host = UEGlobal.GetHostMount();
        if (host != null)
        {
            if (cmd.switch_tid > 0)
            {
                host.ActiveMount = (uint)cmd.switch_tid;
            }
            host.OnMsgMountUnlock(cmd);

            // The ownership analytics event is sent only if the unlock left an entry for tid in
            // the host's unlocked mounts; it reports that entry's MountLevel.
            if (host.GetUnlockMountInfo(cmd.tid) != null)
            {
                UEGrowthyMan.SendUserItemInfo(GROWTHY_USERITEM_CLASS.RIDING,
                    GROWTHY_USERITEM_STATETYPE.OWN, cmd.tid.ToString(),
                    host.GetUnlockMountInfo(cmd.tid).MountLevel.ToString());
            }
        }

        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }

    //坐骑装备返回
    public static int On_GsCmd_Mount_Equip(UEGSCmd gsCmd)
    {
        UEGSS2CMountEquipResult cmd = (UEGSS2CMountEquipResult)gsCmd;
        UEHostMount host = UEGlobal.GetHostMount();
        if (host != null)
        {
            host.OnMsgMountEquip(cmd);
        }

        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }

    //坐骑卸下装备返回
    public static int On_GsCmd_Mount_Unload_Equip(UEGSCmd gsCmd)
    {
        UEGSS2CMountUnloadEquipResult cmd = (UEGSS2CMountUnloadEquipResult)gsCmd;
        UEHostMount host = UEGlobal.GetHostMount();
        if (host != null)
        {
            host.OnMsgMountUnloadEquip(cmd);
        }

        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }

    //坐骑装备信息
    public static int On_GsCmd_Mount_Equip_Info(UEGSCmd gsCmd)
    {
        UEGSS2CMountEquipAllInfo cmd = (UEGSS2CMountEquipAllInfo)gsCmd;
        UEHostMount host = UEGlobal.GetHostMount();
        if (host != null)
        {
            host.OnMsgMountEquipAllInfo(cmd);
        }

        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }

    //坐骑装备强化结果
    public static int On_GsCmd_Mount_Equip_Empower_Re(UEGSCmd gsCmd)
    {
        UEGSS2CMountEquipEmpowerResult cmd = (UEGSS2CMountEquipEmpowerResult)gsCmd;
        UEHostMount host = UEGlobal.GetHostMount();
        if (host != null)
        {
            host.OnMsgMountEquipEmpower(cmd);
        }

        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }

    //坐骑装备升级结果
    public static int On_GsCmd_Mount_Equip_Upgrade_Re(UEGSCmd gsCmd)
    {
        UEGSS2CMountEquipUpgradeResult cmd = (UEGSS2CMountEquipUpgradeResult)gsCmd;
        UEHostMount host = UEGlobal.GetHostMount();
        if (host != null)
        {
            host.OnMsgMountEquipUpgrade(cmd);
        }

        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }

    //坐骑限时激活剩余时间
    public static int On_GSCmd_Mount_Time_Limit_Active(UEGSCmd gsCmd)
    {
        UEGSS2CMount_Time_Limit_Active cmd = (UEGSS2CMount_Time_Limit_Active)gsCmd;

        UEHostUser host = UEGlobal.GetHostUser();
        UEHostPlayer player = UEGlobal.GetHostPlayer();
        // Both the host user and the host player must exist. Only the user's HostMount receives
        // the message.
        if (host != null && player != null)
        {
            host.HostMount.OnMsgMountTimeLimitActiveInfo(cmd);
        }

        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }

    //坐骑技能升级返回消息
    public static int On_GSCmd_Mount_Upgrade(UEGSCmd gsCmd)
    {
        UEGSS2CMountUpgrade cmd = (UEGSS2CMountUpgrade)gsCmd;

        UEHostUser host = UEGlobal.GetHostUser();
        if (host != null)
        {
            host.HostMount.OnMsgMountUpgrade(cmd);
        }

        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }

    //坐骑升阶返回消息
    public static int On_GSCmd_Mount_Break(UEGSCmd gsCmd)
    {
        UEGSS2CMountBreak cmd = (UEGSS2CMountBreak)gsCmd;

        UEHostUser host = UEGlobal.GetHostUser();
        if (host != null)
        {
            host.HostMount.OnMsgMountBreak(cmd);
        }

        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }

    //坐骑上马的消息
    public static int On_GSCmd_Mount_Ride(UEGSCmd gsCmd)
    {
        UEGSS2CMountRide cmd = (UEGSS2CMountRide)gsCmd;

        //更新世界中的坐骑
        //主角和玩家均在此处处理
        UEPlayer player = UEGlobal.GetPlayer(cmd.tid, 0);
        if (player != null)
        {
            //下坐骑
            if (cmd.type == 0)
            {
                player.MountPet(0);

                if (player.IsHostPlayer())
                {
                    // For the host, dismounting also zeroes MultiMountLeader and MultiMountPos.
                    player.MultiMountLeader = 0;
                    player.MultiMountPos = 0;
                    UEHostPlayer host = player as UEHostPlayer;
                    if (host != null)
                    {
                        // A skill queued in skillToCast is cast right after dismounting, then
                        // cleared to 0 so it fires only once.
                        if (host.skillToCast > 0)
                        {
                            host.skillHandeler.CastSkill(host.skillToCast, false);
                            host.skillToCast = 0;
                        }
                    }
                }

                // On dismount, the analytics event is sent with state EQUIP when cmd.tid matches
                // an unlocked host mount, together with that mount's level.
                if (UEGlobal.GetHostMount() != null
                    && UEGlobal.GetHostMount().GetUnlockMountInfo((int)cmd.tid) != null)
                {
                    UEGrowthyMan.SendUserItemInfo(GROWTHY_USERITEM_CLASS.RIDING,
                        GROWTHY_USERITEM_STATETYPE.EQUIP, cmd.tid.ToString(),
                        UEGlobal.GetHostMount().GetUnlockMountInfo((int)cmd.tid).MountLevel.ToString());
                }
            }
            //上坐骑
            else if (cmd.type == 1)
            {
                if (player.IsHostPlayer())
                {
                    UEHostPlayer host = player as UEHostPlayer;
                    UEHostUser user = UEGlobal.GetHostUser();
                    if (host != null && user != null)
                    {
                        // While PrepareFighting is set, the host does not mount locally; a mount
                        // request for mountID is sent to the server instead. Otherwise the mount
                        // is applied at once, with active true for any cmd.active above 0.
                        if (host.PrepareFighting)
                        {
                            user.HostMount.RequestMount(0, cmd.mountID);
                        }
                        else
                        {
                            host.MountPet((uint)cmd.mountID, (cmd.active > 0));
                        }
                    }
                }
                else
                {
                    player.MountPet((uint)cmd.mountID, (cmd.active > 0));
                }

                // On mounting, the analytics event is sent with state DELETE under the same tid
                // and level lookup as the dismount branch.
                if (UEGlobal.GetHostMount() != null
                    && UEGlobal.GetHostMount().GetUnlockMountInfo((int)cmd.tid) != null)
                {
                    UEGrowthyMan.SendUserItemInfo(GROWTHY_USERITEM_CLASS.RIDING,
                        GROWTHY_USERITEM_STATETYPE.DELETE, cmd.tid.ToString(),
                        UEGlobal.GetHostMount().GetUnlockMountInfo((int)cmd.tid).MountLevel.ToString());
                }
            }
        }

        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }

    //多人骑协议
    public static int On_GSCmd_Mount_Ride_Invite(UEGSCmd gsCmd)
    {
        UEGSS2CPlyaerBindRideInvite cmd = (UEGSS2CPlyaerBindRideInvite)gsCmd;

        //通知别人有坐骑邀请你参与群骑
        string name = UEGlobal.GetPlayerName(cmd.who, false);
        if (string.IsNullOrEmpty(name))
        {
            // With no known name, the handler asks the server for the player's brief info and
            // returns 2. This message queues no invite, and the host player is never consulted.
            UEGlobal.GetSession().RequestPlayerBriefInfo(cmd.who);
            return 2;
        }
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host != null)
        {
            // The invite is accepted at once (reply 0) only when the sender is in the host's team
            // and the autoAgreeLeaderInvite setting is on. Otherwise it goes to the message center
            // for the player to decide.
            if (host.Team != null
                && host.Team.GetMemberById(cmd.who) != null
                && UEGlobal.GetConfig().GameSet.autoAgreeLeaderInvite)
            {
                UEC2SCmd.MountMultiInviteReply(cmd.who, 0);
            }
            else
            {
                UEMessageCenterMan message = UEGlobal.GetMessageCenter();
                if (message != null)
                {
                    //打开信箱
                    string desc = string.Format(UEGlobal.GetString("MOUNT_MULTI_OTHER_INVITE_SEND"), name);

                    // The invite record carries the sender id, name, formatted text, local time
                    // and MultiInvite type. Level and profession are filled only if the sender is
                    // currently loaded as a player.
                    UEMessageCenterMan.InviteInfo invite = new UEMessageCenterMan.InviteInfo();
                    invite.Roleid = cmd.who;
                    invite.Name = name;
                    invite.Desc = desc;
                    invite.time = UETimeUtil.GetTime();
                    invite.InvType = UEMessageCenterMan.InviteType.MultiInvite;
                    UEPlayer player = UEGlobal.GetPlayer(cmd.who, 0);
                    if (player != null)
                    {
                        invite.Level = player.Level;
                        invite.Profession = player.Profession;
                    }
                    // MultiMountInviteCallback receives this invite object back when the player
                    // answers the message-center entry.
                    message.AddMessage(desc, UEMessageCenterMan.MessageType.Invite, MultiMountInviteCallback, invite);
                }

            }
        }
        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }

    //操作回调
    public static void MultiMountInviteCallback(bool b, object obj)
    {
        UEMessageCenterMan.InviteInfo invite = obj as UEMessageCenterMan.InviteInfo;
        if (invite != null)
        {
            // A true answer becomes reply code 0 and false becomes 1, matching the 0 used for
            // automatic acceptance above.
            int result = (b) ? 0 : 1;
            UEC2SCmd.MountMultiInviteReply(invite.Roleid, result);
        }
    }

    //多人骑邀请回包
    public static int On_GSCmd_Mount_Ride_Ride_InviteReply(UEGSCmd gsCmd)
    {
        UEGSS2CPlyaerBindRideInviteReply cmd = (UEGSS2CPlyaerBindRideInviteReply)gsCmd;

        // A param of 0 shows the agreed text and any other value shows the refused text. Both go
        // out through the ERROR message type.
        if (cmd.param == 0)
        {
            UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("MOUNT_MULTI_OTHER_INVITE_AGREE"), UEGlobal.GetPlayerName(cmd.who).ToString()), DlgTipMan.MessageType.ERROR, false);
        }
        else
        {
            UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("MOUNT_MULTI_OTHER_INVITE_REFUSED"), UEGlobal.GetPlayerName(cmd.who).ToString()), DlgTipMan.MessageType.ERROR, false);
        }

        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }

    //多人骑玩家加入
    public static int On_GSCmd_Mount_Ride_Join(UEGSCmd gsCmd)
    {
        UEGSS2CPlyaerBindRideJoin cmd = (UEGSS2CPlyaerBindRideJoin)gsCmd;

        UEHostMount host = UEGlobal.GetHostMount();
        if (host != null)
        {
            // The leader, member and seat position are passed straight to the host mount manager,
            // which places the joining rider.
            host.OnMsgMultiMountJoinRecieve(cmd.leader, cmd.member_id, cmd.bind_pos);
        }
        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }

    //多人骑邀请申请
    public static int On_GSCmd_Mount_Ride_Apply(UEGSCmd gsCmd)
    {
        UEGSS2CPlyaerBindRideApply cmd = (UEGSS2CPlyaerBindRideApply)gsCmd;

        //通知别人有坐骑邀请你参与群骑
        string name = UEGlobal.GetPlayerName(cmd.who, false);
        if (string.IsNullOrEmpty(name))
        {
            UEGlobal.GetSession().RequestPlayerBriefInfo(cmd.who);
            return 2;
        }
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host != null)
        {
            // Unlike invites, applications from team members are accepted with no config check:
            // membership alone sends reply 0.
            if (host.Team != null && host.Team.GetMemberById(cmd.who) != null)
            {
                UEC2SCmd.MountMultiApplyReply(cmd.who, 0);
            }
            else
            {
                UEMessageCenterMan message = UEGlobal.GetMessageCenter();
                if (message != null)
                {
                    //打开信箱
                    string desc = string.Format(UEGlobal.GetString("MOUNT_MULTI_OTHER_REQUEST_SEND"), name);

                    UEMessageCenterMan.InviteInfo invite = new UEMessageCenterMan.InviteInfo();
                    invite.Roleid = cmd.who;
                    invite.Name = name;
                    invite.Desc = desc;
                    invite.time = UETimeUtil.GetTime();
                    // MultiReQuest marks this entry as an application, and MultiMountApplyCallback
                    // answers it through MountMultiApplyReply.
                    invite.InvType = UEMessageCenterMan.InviteType.MultiReQuest;
                    UEPlayer player = UEGlobal.GetPlayer(cmd.who, 0);
                    if (player != null)
                    {
                        invite.Level = player.Level;
                        invite.Profession = player.Profession;
                    }
                    message.AddMessage(desc, UEMessageCenterMan.MessageType.Invite, MultiMountApplyCallback, invite);
                }

            }
        }
        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }

    //操作回调
    public static void MultiMountApplyCallback(bool b, object obj)
    {
        UEMessageCenterMan.InviteInfo invite = obj as UEMessageCenterMan.InviteInfo;
        if (invite != null)
        {
            int result = (b) ? 0 : 1;
            UEC2SCmd.MountMultiApplyReply(invite.Roleid, result);
        }
    }

    //多人骑申请回包
    public static int On_GSCmd_Mount_Ride_Ride_ApplyReply(UEGSCmd gsCmd)
    {
        UEGSS2CPlyaerBindRideApplyReply cmd = (UEGSS2CPlyaerBindRideApplyReply)gsCmd;
        if (cmd.param == 0)
        {
            UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("MOUNT_MULTI_OTHER_REQUEST_AGREE"), UEGlobal.GetPlayerName(cmd.who).ToString()), DlgTipMan.MessageType.ERROR, false);
        }
        else
        {
            UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("MOUNT_MULTI_OTHER_REQUEST_REFUSED"), UEGlobal.GetPlayerName(cmd.who).ToString()), DlgTipMan.MessageType.ERROR, false);
        }
        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }

    //撤销队列
    public static int On_GSCmd_Mount_Ride_Cancle(UEGSCmd gsCmd)
    {
        UEGSS2CPlyaerBindRideLeave cmd = (UEGSS2CPlyaerBindRideLeave)gsCmd;

        UEHostMount host = UEGlobal.GetHostMount();
        if (host != null)
        {
            // Cancelling uses the same three values as joining, so the manager can find the seat
            // to clear.
            host.OnMsgMultiMountCancle(cmd.leader, cmd.member_id, cmd.bind_pos);
        }

        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }
    #endregion

    #region 声望
    //声望点值发生改变
    public static int On_GSCmd_Player_Reputation(UEGSCmd gsCmd)
    {
        UEGSS2CPlayerReputation cmd = (UEGSS2CPlayerReputation)gsCmd;

        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host != null)
        {
            // Both the reputation array and its flag are replaced wholesale by the server's copy.
            host.Reputation = cmd.reputation;
            host.ReputationFlag = cmd.flag;
        }

        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }

    //声望点值变化通知
    public static int On_GSCmd_Player_Reputation_Change(UEGSCmd gsCmd)
    {
        UEGSS2CPlayerReputationChange cmd = (UEGSS2CPlayerReputationChange)gsCmd;

        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host != null)
        {
            if (cmd.new_reputation - host.Reputation[cmd.index] > 0)//需求：声望变化，没有tip，大世界找不到NPC等，加入tip显示
            {
                REPUTATION_CONFIG config = UEDataUtil.GetReputationConfig();
                if (config != null)
                {
                    // The config entry at cmd.index decides whether this reputation shows tips and
                    // which icon it uses. No tip is shown if the icon name resolves to empty.
                    REPUTATION_CONFIG.ReputaionData data = config.reputation_data[cmd.index];
                    if (data.repu_isopen_tip)
                    {
                        string inc = UIUtility.GetIconName(data.repu_icon);
                        if (!string.IsNullOrEmpty(inc))
                        {
                            DlgTipMan dlg = UEGlobal.GetUIMan().OpenDialog<DlgTipMan>(false);
                            if (dlg != null)
                            {
                                dlg.ShowReputationTip(cmd.new_reputation - host.Reputation[cmd.index], inc);
                            }
                        }
                    }
                }

            }
            // Stored after the tip check for any index, whether or not a tip was shown.
            host.Reputation[cmd.index] = cmd.new_reputation;
        }

        //声望发生变化去更新UI
        if (cmd.index == 62)	//关系声望
        {
            // Only an update with index 62 and a new value of exactly 3 opens DlgSwitchProf and
            // its tip; every other combination skips this.
            if (cmd.new_reputation == 3)//new_reputation - 4级的时候玩家可以切换流派 
            {
                DlgSwitchProf dlg = UEGlobal.GetUIMan().OpenDialog<DlgSwitchProf>(false);
                if (dlg != null)
                {
                    dlg.ShowTip();
                }
            }
        }

        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }


    //进入避难区
    public static int On_GSCmd_HOST_ENTER_SANCTUARY(UEGSCmd gsCmd)
    {
        UEGSS2CHostEnterSanctuary cmd = (UEGSS2CHostEnterSanctuary)gsCmd;

        // A message for a different instance than the current world's is ignored and returns 2, so
        // InSanctuary stays as it was. With no current world, the check is skipped.
        if (UEGlobal.GetCurWorld() != null && cmd.instancesId != UEGlobal.GetCurWorld().InstanceID)
        {
            return 2;
        }

        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host != null)
        {
            // The flag is set before the loading and scene-open checks, so those dialogs suppress
            // only the notice, not the state change.
            host.InSanctuary = true;
            DlgLoading loading = UEGlobal.GetUIMan().GetDialog<DlgLoading>();
            if (loading != null && loading.IsShow())
            {
                return 2;
            }
            DlgSceneOpen dlg = UEGlobal.GetUIMan().GetDialog<DlgSceneOpen>();
            if (dlg != null && dlg.IsShow())
            {
                return 2;
            }
            //显示提示信息
            if (host.Level >= 30)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("HOST_IN_SANCTUARY"), DlgTipMan.MessageType.ERROR, false);
            }
        }

        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }

    //离开避难区
    public static int On_GSCmd_HOST_LEAVE_SANCTUARY(UEGSCmd gsCmd)
    {
        UEGSS2CHostLeaveSanctuary cmd = (UEGSS2CHostLeaveSanctuary)gsCmd;
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host != null)
        {
            host.InSanctuary = false;
            DlgLoading loading = UEGlobal.GetUIMan().GetDialog<DlgLoading>();
            if (loading != null && loading.IsShow())
            {
                return 2;
            }
            DlgSceneOpen dlg = UEGlobal.GetUIMan().GetDialog<DlgSceneOpen>();
            if (dlg != null && dlg.IsShow())
            {
                return 2;
            }
            //显示提示信息
            if (host.Level >= 30)
            {
                // On leaving, a host in free PvP gets the free-PvP notice instead of the normal
                // leave notice. The same level 30 threshold applies.
                if (host.InFreePVP)
                {
                    UEGlobal.ShowNotify(UEGlobal.GetString("IN_PVP_MODEL_FREE"), DlgTipMan.MessageType.ERROR, false);
                }
                else
                {
                    UEGlobal.ShowNotify(UEGlobal.GetString("HOST_OUT_SANCTUARY"), DlgTipMan.MessageType.ERROR, false);
                }
            }
        }

        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }

    //发送体力更新信息
    public static int On_GSCmd_VITAL_INFO(UEGSCmd gsCmd)
    {
        UEGSS2CVitalInfo cmd = (gsCmd as UEGSS2CVitalInfo);

        UEHostTreasure host = UEGlobal.GetHostTreasure();
        if (host == null)
        {
            return (int)CS_ERROR_DEF.CSERR_FAIL;
        }
        if (cmd.reason == (int)UENetDef.VITAL_REASON.REASON_CLEAR_FATIGUE)
        {
            string str = string.Format(UEGlobal.GetString("CLEAR_FATIGUE_SUCCESS"), host.CurVital - cmd.vital);
            UEGlobal.ShowNotify(str, DlgTipMan.MessageType.ERROR, false);
            UEGlobal.AddChatMessage(str);
        }
        if (cmd.reason == (int)UENetDef.VITAL_REASON.REASON_BUY_VITAL_ITEM)
        {
            string str = string.Format(UEGlobal.GetString("HOME_INTERACTION_GET_VITAL"), cmd.vital - host.CurVital);
            UEGlobal.ShowNotify(str, DlgTipMan.MessageType.ERROR, false);
            UEGlobal.AddChatMessage(str);

            //体力加成动画
            DlgFurnitureExit dlg = UEGlobal.GetUIMan().OpenDialog<DlgFurnitureExit>(false);
            if (dlg != null)
            {
                dlg.PlayAddVitalAction();
            }
        }

        //更改主角体力
        host.CurVital = cmd.vital;
        host.VitalBuyTimes = cmd.times_today;

        DlgStrengthPoint dialog = UEGlobal.GetUIMan().GetDialog<DlgStrengthPoint>();
        // The strength-point dialog is updated only while shown, with value, times, delta and
        // reason. The dungeon label and DlgMidas refresh whenever those dialogs exist.
        if (dialog != null && dialog.IsShow())
        {
            dialog.SetVital(cmd.vital, cmd.times_today, cmd.delta, cmd.reason);
        }

        //更新体力显示
        DlgDungeon dlgDonguen = UEGlobal.GetUIMan().GetDialog<DlgDungeon>();
        if (dlgDonguen != null)
        {
            dlgDonguen._vitalLabel.text = UEGlobal.GetHostTreasure().GetVitalStr(false);
        }

        DlgMidas dlg2 = UEGlobal.GetUIMan().GetDialog<DlgMidas>();
        if (dlg2 != null)
        {
            dlg2.DisplayVital();
        }
        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }

    //拥有的绑定金钻数量
    public static int On_GSCmd_HOST_BIND_CASH(UEGSCmd gsCmd)
    {
        UEGSS2CHostBindCash cmd = (gsCmd as UEGSS2CHostBindCash);

        // Both bind-cash messages end in _HOST_BIND_CASH, so the tip logic is shared; this one
        // supplies cmd.amount.
        return _HOST_BIND_CASH(cmd.amount);
    }
    //获得绑定金钻
    public static int On_GSCmd_GET_OWN_BIND_CASH(UEGSCmd gsCmd)
    {
        UEGSS2CGetOwnbindCash cmd = (gsCmd as UEGSS2CGetOwnbindCash);

        return _HOST_BIND_CASH(cmd.bind_cash);
    }

    //设置本地的金钻数
    static int _HOST_BIND_CASH(int bindCash)
    {
        long inc = 0;

        UEHostTreasure host = UEGlobal.GetHostTreasure();
        if (host == null)
        {
            return 2;
        }

        // When the stored value is negative, inc stays 0. The new amount is still stored, but no
        // gain tip appears for that update.
        if (host.BindCash >= 0)
        {
            // Example: stored 500, new 800 gives inc 300 and a tip. A new value of 400 gives -100
            // and no tip.
            inc = bindCash - host.BindCash;
        }

        host.BindCash = bindCash;

        if (inc > 0)
        {
            DlgTipMan dlg = UEGlobal.GetUIMan().OpenDialog<DlgTipMan>(false);
            if (dlg != null)
            {
                dlg.ShowBindCashTip(inc);
            }
        }
        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }


    //拥有的金钻数量
    public static int On_GSCmd_HOST_CASH(UEGSCmd gsCmd)
    {
        UEGSS2CHostCash cmd = (gsCmd as UEGSS2CHostCash);

        long inc = 0;
        UEHostTreasure host = UEGlobal.GetHostTreasure();
        if (host == null)
        {
            return 2;
        }

        if (host.Cash >= 0)
        {
            // Same rule as bind cash: the gain is measured against the stored Cash only when that
            // is non-negative, and only a positive gain opens the tip.
            inc = cmd.amount - host.Cash;
        }

        host.Cash = cmd.amount;
        if (inc > 0)
        {
            DlgTipMan dlg = UEGlobal.GetUIMan().OpenDialog<DlgTipMan>(false);
            if (dlg != null)
            {
                dlg.ShowCashTip(inc);
            }
        }

        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }

    //声望值消息
    public static int On_GSCmd_PLAYER_ACCOUNT_REPUTATION(UEGSCmd gsCmd)
    {
        UEGSS2CAccountReputation cmd = (gsCmd as UEGSS2CAccountReputation);

        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }

    //声望值变化
    public static int On_GSCmd_PLAYER_CHANGE_ACCOUNT_REPUTATION(UEGSCmd gsCmd)
    {
        UEGSS2CAccountReputationChange cmd = (gsCmd as UEGSS2CAccountReputationChange);

        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
        if (hostPlayer != null)
        {
            // The account reputation change writes the same host Reputation array as
            // On_GSCmd_Player_Reputation_Change, but shows no tip and opens no dialog.
            hostPlayer.Reputation[cmd.index] = cmd.new_reputation;
        }

        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }
    //设置强制攻击

    public static int On_GSCmd_PLAYER_SET_FORCE_ATTACK_RE(UEGSCmd gsCmd)
    {
        UEGSS2CPlayerSetForceAttackRe cmd = (gsCmd as UEGSS2CPlayerSetForceAttackRe);

        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
        if (hostPlayer != null)
        {
            // The force-attack value is passed straight to SetPkMask. The host info dialog redraws
            // its PvP mode only while shown.
            hostPlayer.SetPkMask(cmd.froce_attack);
        }

        DlgHostInfo infoDlg = UEGlobal.GetUIMan().GetDialog<DlgHostInfo>();
        if (infoDlg != null && infoDlg.IsShow())
        {
            infoDlg.RefreshPVPModel();
        }

        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }

    //宫殿免费征路2 判断是否走本地复活
    public static int On_GSCmd_Host_Resurrect_Info(UEGSCmd gsCmd)
    {
        UEGSS2CHostResurrectInfo cmd = (gsCmd as UEGSS2CHostResurrectInfo);

        // The revive dialog is opened, not only fetched, and given the death count, delay and
        // instance rebirth count.
        DlgRevive dlg = UEGlobal.GetUIMan().OpenDialog<DlgRevive>(false);
        if (dlg != null)
        {
            dlg.SetTimes(cmd.dead_count, cmd.resurrect_delay, cmd.instance_reborn_times);
        }

        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }

    //已奖练上阵挑战次数
    public static int On_GSCmd_HOST_OFFLINE_ARENA_INFO(UEGSCmd gsCmd)
    {
        UEGSS2CPvpLadderChallengeData cmd = (gsCmd as UEGSS2CPvpLadderChallengeData);

        DlgArenaOffLine dlg = UEGlobal.GetUIMan().GetDialog<DlgArenaOffLine>();
        if (dlg != null)
        {
            // Only an existing offline-arena dialog is refreshed; without it the challenge counts
            // are discarded.
            dlg.RefreshChallengeTimes(cmd.challenge_avaible, cmd.charge_count, cmd.challenge_count);
        }
        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }

    //竞技场挂机切战斗
    public static int On_GSCmd_HOST_OFFLINE_ARENA_OPEN(UEGSCmd gsCmd)
    {
        UEGSS2CPvpladderCombatOpen clt_cmd = (gsCmd as UEGSS2CPvpladderCombatOpen);

        UEDungeon dungen = UEGlobal.GetDungeon();
        if (dungen != null)
        {
            // The open duration is stored as the dungeon countdown after a cast to uint, and then
            // the arena preparation dialog is closed.
            dungen.CountDownTime = (uint)clt_cmd.open_duration;
        }

        //关闭准备界面
        DlgArenaStart arena = UEGlobal.GetUIMan().GetDialog<DlgArenaStart>();
        if (arena != null)
        {
            arena.Close();
        }
        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }

    //开启自由pvp模式
    public static int On_GSCmd_Enable_Free_Pvp_Model(UEGSCmd gsCmd)
    {
        UEGSS2CENABLE_FREE_PVP_MODE cmd = (gsCmd as UEGSS2CENABLE_FREE_PVP_MODE);

        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host != null)
        {
            // The free-PvP flag set here is what On_GSCmd_HOST_LEAVE_SANCTUARY reads to pick its
            // leave notice.
            host.InFreePVP = cmd.isFreePvp;
        }

        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }

    public static int On_GSCmd_INSTANCE_EVA_TIMEOUT(UEGSCmd gsCmd)
    {
        DlgInstanceTime dgl = UEGlobal.GetUIMan().GetDialog<DlgInstanceTime>();
        if (dgl != null)
        {
            dgl.FastTimeout();
        }
        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }

    #region 商城
    //购买成功
    public static int On_GSCmd_FAST_SHOPPING_RE(UEGSCmd gsCmd)
    {
        DlgGeneralItemBuy dlg = UEGlobal.GetUIMan().GetDialog<DlgGeneralItemBuy>();
        if (dlg != null)
        {
            dlg.BuySucceed();
        }

        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }
    #endregion

    //道具变为铜钱返回
    public static int On_GSCmd_ITEM_TO_MONEY(UEGSCmd gsCmd)
    {
        UEGSS2CItemToMoney s2c = gsCmd as UEGSS2CItemToMoney;
        if (s2c != null)
        {
            UEHostTreasure hostMoney = UEGlobal.GetHostTreasure();
            if (hostMoney != null)
            {
                // The money change is applied through MoneyDeal before the sale notice, which
                // names the item and shows count and money.
                hostMoney.MoneyDeal(s2c.money);
            }

            string msg = string.Format(UEGlobal.GetString("ITEM_HOVER_SELL_RESULT"), UEDataUtil.GetItemName(s2c.tid), s2c.count, s2c.money);
            UEGlobal.ShowNotify(msg, DlgTipMan.MessageType.SUCCES, false);
        }

        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }
    #endregion

    #region 翅膀系统

    //翅膀信息
    public static int On_GSCmd_WING_INFO(UEGSCmd gsCmd)
    {
        UEGSS2CWingInfo cmd = (UEGSS2CWingInfo)gsCmd;
        UEHostUser host = UEGlobal.GetHostUser();
        UEHostPlayer player = UEGlobal.GetHostPlayer();
        if (host != null && player != null)
        {
            // The wing model is set on the host player, keeping its current ChangedShapeConf,
            // before the wing data is stored in HostWing.
            player.SetWing((uint)cmd.wingID, player.ChangedShapeConf);
            host.HostWing.SetWingInfo(cmd);
        }

        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }

    //翅膀强化清息返回
    public static int On_GSCmd_WING_TRAIN_RE(UEGSCmd gsCmd)
    {
        UEGSS2CWingTrain_Re cmd = (UEGSS2CWingTrain_Re)gsCmd;
        UEHostUser host = UEGlobal.GetHostUser();
        if (host != null)
        {
            host.HostWing.SetUpgradeInfo(cmd);
        }

        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }

    //翅膀进阶返回
    public static int On_GSCmd_WING_UPGRADE_RE(UEGSCmd gsCmd)
    {
        UEGSS2CWingUpgrade_Re cmd = (UEGSS2CWingUpgrade_Re)gsCmd;
        UEHostUser host = UEGlobal.GetHostUser();
        if (host != null)
        {
            host.HostWing.SetBreakInfo(cmd);
        }

        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }

    //玩家翅膀信息
    public static int On_GSCmd_PLAYER_WING(UEGSCmd gsCmd)
    {
        UEGSS2CPlayerWing cmd = (UEGSS2CPlayerWing)gsCmd;
        UEPlayer target = UEGlobal.GetPlayer(cmd.tid, 0);
        if (target != null)
        {
            // Another player's wing change redraws the left scroll of both wing dialogs, when they
            // exist.
            target.SetWing((uint)cmd.wingID, target.ChangedShapeConf);

            DlgWing dlg = UEGlobal.GetUIMan().GetDialog<DlgWing>();
            if (dlg != null)
            {
                dlg.UpdateLeftScroll();
            }

            DlgWingRefinement refine = UEGlobal.GetUIMan().GetDialog<DlgWingRefinement>();
            if (refine != null)
            {
                refine.UpdateLeftScroll();
            }
        }

        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }

    //翅膀限时激活剩余时间时间
    public static int On_GSCmd_WING_TIME_LIMIT_INFO(UEGSCmd gsCmd)
    {
        UEGSS2CWing_Time_Limit_Active cmd = (UEGSS2CWing_Time_Limit_Active)gsCmd;

        UEHostUser host = UEGlobal.GetHostUser();
        UEHostPlayer player = UEGlobal.GetHostPlayer();
        if (host != null && player != null)
        {
            host.HostWing.SetWingTimeLimitActiveInfo(cmd);
        }

        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }

    //翅膀淬炼返回结果
    public static int On_GsCmd_WINGQUENCH_RE(UEGSCmd gsCmd)
    {
        UEGSS2CWingQuenchRe cmd = (gsCmd as UEGSS2CWingQuenchRe);
        if (cmd != null)
        {
            // A success value of 2 stores the quench result as unsaved in HostWing. Any other
            // value goes to the refinement dialog instead, if it is open.
            if (cmd.success == 2)
            {
                UEHostWing host = UEGlobal.GetHostUser().HostWing;
                if (host != null)
                {
                    host.SetUnSavedQuenchingResult(cmd);
                }
            }
            else
            {
                DlgWingRefinement dlg = UIManager.Instance.GetDialog<DlgWingRefinement>();
                if (dlg != null)
                {
                    dlg.OnWingQuenchReCmd(cmd);
                }
            }
        }
        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }

    //翅膀淬炼结果确认返回
    public static int On_GsCmd_WINGQUENCH_RESULT_CONFIRM_RE(UEGSCmd gsCmd)
    {
        UEGSS2CWingQuenchResultConfirmRe cmd = (gsCmd as UEGSS2CWingQuenchResultConfirmRe);
        if (cmd != null)
        {
            // A confirmed quench is applied to HostWing first and then passed to the refinement
            // dialog.
            UEHostWing host = UEGlobal.GetHostUser().HostWing;
            if (host != null)
            {
                host.OnConfirmResult(cmd);
            }

            DlgWingRefinement dlg = UIManager.Instance.GetDialog<DlgWingRefinement>();
            if (dlg != null)
            {
                dlg.OnWingQuenchResultConfirmCmd(cmd);
            }
        }

        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }
    #endregion

    #region 公共冷却时间消息

    private static int On_GSCmd_LONG_COOLDONW_DATA(UEGSCmd gsCmd)
    {
        UEGSS2CLongCoolDown clt_cmd = gsCmd as UEGSS2CLongCoolDown;
        UEHostCoolTime cooltime = UEGlobal.GetCoolTimeMan();
        if (cooltime != null)
        {
            // The full long-cooldown data goes to the cooldown manager, and then the random
            // exchange dialog refreshes with true.
            cooltime.MsgLongCoolDownData(clt_cmd);
        }

        DlgExchangeRandom dlg = UEGlobal.GetUIMan().GetDialog<DlgExchangeRandom>();
        if (dlg != null)
        {
            dlg.Refresh(true);
        }

        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }

    private static int On_GSCmd_SET_LONG_COOLDOWN(UEGSCmd gsCmd)
    {
        UEGSS2CSetLongCoolDown clt_cmd = gsCmd as UEGSS2CSetLongCoolDown;
        UEHostCoolTime coolime = UEGlobal.GetCoolTimeMan();
        if (coolime != null)
        {
            // A single long-cooldown change refreshes both exchange dialogs, since either may show
            // the cooldown.
            coolime.SetLongCoolDown(clt_cmd);
        }

        DlgExchange dlg = UEGlobal.GetUIMan().GetDialog<DlgExchange>();
        if (dlg != null)
        {
            dlg.Refresh();
        }
        DlgExchangeRandom dlg1 = UEGlobal.GetUIMan().GetDialog<DlgExchangeRandom>();
        if (dlg1 != null)
        {
            dlg1.Refresh(true);
        }
        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }

    #endregion

    #region 疲劳系统
    //疲劳值
    static int On_GSCmd_FATIGUE_INFO(UEGSCmd gsCmd)
    {
        UEGSS2CFatigueInfo cmd = gsCmd as UEGSS2CFatigueInfo;
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host == null)
        {
            return 2;
        }
        // The fatigue value and clear count are stored before the automatic clearing checks. An
        // early return below still keeps them.
        host.Fatigue = cmd.fatigue;
        host.FatigueClearTimes = cmd.clear_times;

        //清除疲劳
        UERobot robot = UEGlobal.GetRobot();
        // Automatic clearing needs a running robot, the autoFatigueClear setting, and a fatigue
        // level of at least 2 as computed by GetFatigueLevel.
        if (robot != null
            && UEGlobal.GetConfig().GameSet.autoFatigueClear
            && robot.IsRunning()
            && UEPlayerUtil.GetFatigueLevel(host.Fatigue) >= 2)
        {
            VIP_CONFIG vipConfig = UEDataUtil.GetVipConfig();
            FATIGUE_CONFIG config = UEDataUtil.GetFatigueConfig();

            if (vipConfig == null || config == null)
            {
                return (int)CS_ERROR_DEF.CSERR_SUCCEED;
            }

            // A missing VIP info counts as level 0, so automatic clearing is skipped.
            int vip_level = UEGlobal.GetVipInfo() == null ? 0 : UEGlobal.GetVipInfo().VipLevel;
            if (vip_level >= 6)
            {
                // level_conf is indexed by VIP level and clear_times_cost_vital by clears used so
                // far. Example: with 2 clears used, the cost is entry 2 and the limit is that VIP
                // level's max_fatigue_clear_times.
                if (host.FatigueClearTimes < vipConfig.level_conf[vip_level].max_fatigue_clear_times)
                {
                    int cost_vital = config.clear_times_cost_vital[host.FatigueClearTimes];
                    UEHostTreasure treasure = UEGlobal.GetHostTreasure();
                    if (treasure == null)
                    {
                        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
                    }

                    // Strictly greater than: with exactly the cost in vital, no clear is
                    // requested.
                    if (treasure.CurVital > cost_vital)
                    {
                        UEC2SCmd.CmdClearFatigue();
                    }
                }
            }
        }



        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }
    #endregion

    #region 宝石系统
    static int On_GSCmd_INLAY_GEM_RESULT(UEGSCmd gsCmd)
    {
        UEGSS2CGemInlayResult cmd = gsCmd as UEGSS2CGemInlayResult;
        // On failure the server error text is shown and success is still returned, so the inlay
        // dialog is not told.
        if (cmd.result != (int)LANRAREL.GS_ERROR.ERR_SUCCESS)
        {
            UEGlobal.ShowNotify(UEGlobal.GetGSErrorMsg((LANRAREL.GS_ERROR)cmd.result), DlgTipMan.MessageType.ERROR);
            return (int)CS_ERROR_DEF.CSERR_SUCCEED;
        }

        //宝石镶嵌对话框处理
        DlgGemInlay gemInlayDlg = UEGlobal.GetUIMan().GetDialog<DlgGemInlay>();
        if (gemInlayDlg != null)
        {
            gemInlayDlg.InlayResult((int)cmd.index, (int)cmd.gem_Index, (int)cmd.slot);
        }

        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }
    static int On_GSCmd_REMOVE_GEM_REUSLT(UEGSCmd gsCmd)
    {
        UEGSS2CGemRemoveResult cmd = gsCmd as UEGSS2CGemRemoveResult;
        if (cmd.result != (int)LANRAREL.GS_ERROR.ERR_SUCCESS)
        {
            UEGlobal.ShowNotify(UEGlobal.GetGSErrorMsg((LANRAREL.GS_ERROR)cmd.result), DlgTipMan.MessageType.ERROR);
            return (int)CS_ERROR_DEF.CSERR_SUCCEED;
        }

        //宝石镶嵌对话框处理
        DlgGemInlay gemInlayDlg = UEGlobal.GetUIMan().GetDialog<DlgGemInlay>();
        if (gemInlayDlg != null)
        {
            gemInlayDlg.UnlayResult((int)cmd.index, (int)cmd.slot, (int)cmd.packSlot);
        }

        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }
    static int On_GSCmd_COMPOSE_GEM_RESULT(UEGSCmd gsCmd)
    {
        UEGSS2CGemComposeResult cmd = gsCmd as UEGSS2CGemComposeResult;
        if (cmd.result != (int)LANRAREL.GS_ERROR.ERR_SUCCESS)
        {
            UEGlobal.ShowNotify(UEGlobal.GetGSErrorMsg((LANRAREL.GS_ERROR)cmd.result), DlgTipMan.MessageType.ERROR);
            return (int)CS_ERROR_DEF.CSERR_SUCCEED;
        }

        //宝石合成对话框处理
        DlgGemCompose gemDlg = UEGlobal.GetUIMan().GetDialog<DlgGemCompose>();
        if (gemDlg != null)
        {
            gemDlg.ComposeResult();
        }

        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }

    static int On_GSCmd_REFINE_RESULT(UEGSCmd gsCmd)
    {
        UEGSS2CRefineResult cmd = gsCmd as UEGSS2CRefineResult;

        if (cmd.result != (int)LANRAREL.GS_ERROR.ERR_SUCCESS)
        {
            UEGlobal.ShowNotify(UEGlobal.GetGSErrorMsg((LANRAREL.GS_ERROR)cmd.result), DlgTipMan.MessageType.ERROR);
            return (int)CS_ERROR_DEF.CSERR_SUCCEED;
        }

        DlgGemSlotRefine slotRefineDlg = UEGlobal.GetUIMan().GetDialog<DlgGemSlotRefine>();
        //宝石槽位洗练对话框处理
        if (slotRefineDlg != null && slotRefineDlg.IsShow())
        {
            slotRefineDlg.RefineResult(cmd);
        }

        //装备洗练对话框处理
        DlgEquipPolish equipPolishDlg = UEGlobal.GetUIMan().GetDialog<DlgEquipPolish>();
        if (equipPolishDlg != null && equipPolishDlg.IsShow())
        {
            equipPolishDlg.RefineResult(cmd);
        }

        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }
    #endregion

    #region 复苏
    static int On_GSCmd_Player_Be_Healed(UEGSCmd gsCmd)
    {
        UEGSS2CPlayerBeHealed cmd = gsCmd as UEGSS2CPlayerBeHealed;
        UEHostPlayer entity = UEGlobal.GetHostPlayer();
        if (entity != null)
        {
            // The host is healed by cmd.healer for heal_life.
            entity.Healed(cmd.healer, cmd.heal_life);
        }

        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }
    static int On_GSCmd_Notify_Healer(UEGSCmd gsCmd)
    {
        UEGSS2CNotifyHealer cmd = gsCmd as UEGSS2CNotifyHealer;
        //查找对象
        UEElsePlayer entity = UEGlobal.GetElsePlayer(cmd.who, 0);
        long hostID = UEGlobal.GetHostPlayerID();
        if (entity != null)
        {
            // Here the host is the healer: the healed player is looked up by cmd.who and the host
            // id is passed as the healer.
            entity.Healed(hostID, cmd.heal_life);
        }

        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }
    #endregion

    #region 其他
    static int On_GSCmd_Object_Is_Invalid(UEGSCmd gsCmd)
    {
        UEGSS2CObjectIsInvalid cmd = gsCmd as UEGSS2CObjectIsInvalid;
        UEHostPlayer host = UEGlobal.GetHostPlayer();

        if (host != null)
        {
            // The selection is dropped only when the invalid object is the one currently selected.
            if (host.GetSelTarget() == cmd.target)
            {
                host.UNSelectTarget();
            }
        }

        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }

    static int On_GSCmd_Scene_Var_Update(UEGSCmd gsCmd)
    {
        UEGSS2CSceneVarUpdate cmd = gsCmd as UEGSS2CSceneVarUpdate;
        if (cmd != null)
        {
            UEWorld world = UEGlobal.GetCurWorld();
            if (world != null)
            {
                bool stateChange = false;
                int lastValue = 0;
                // Each pair overwrites or adds a scene variable, and stateChange records whether
                // any value was new or different. lastValue keeps the value of the last pair
                // enumerated.
                foreach (KeyValuePair<int, int> item in cmd.data)
                {
                    lastValue = item.Value;
                    if (world.sceneVarInfo.ContainsKey(item.Key))
                    {
                        if (world.sceneVarInfo[item.Key] != item.Value)
                        {
                            stateChange = true;
                            world.sceneVarInfo[item.Key] = item.Value;
                        }
                    }
                    else
                    {
                        stateChange = true;
                        world.sceneVarInfo.Add(item.Key, item.Value);
                    }
                }

                // The dialogs refresh only on a real change, so a message that repeats known
                // values does nothing further.
                if (stateChange)
                {
                    DlgMainTask mainTaskDlg = UEGlobal.GetUIMan().GetDialog<DlgMainTask>();
                    if (mainTaskDlg != null)
                    {
                        mainTaskDlg.RefreshSceneVarData();
                    }
                    // In a chaos-war dungeon, the last enumerated value is handed to the war
                    // manager's SetSaveArean.
                    if (UEGlobal.GetDungeon().GetDungeonType() == UEDungeon.DUNGEON_TYPE.CHAOS_WAR
                        && UEGlobal.GetChaorsWarMan() != null)//序卡逆战场更改战场状态
                    {
                        UEGlobal.GetChaorsWarMan().SetSaveArean(lastValue);
                    }
                    DlgCampSituation campDlg = UEGlobal.GetUIMan().GetDialog<DlgCampSituation>();
                    if (campDlg != null)
                    {
                        campDlg.RefreshSceneVarData();
                    }
                }
            }
        }

        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }
    #endregion

    #region 鲜花系统
    static int On_GSCmd_Receive_Flowers(UEGSCmd gsCmd)
    {
        UEGSS2CReceiveFlowers cmd = gsCmd as UEGSS2CReceiveFlowers;
        if (cmd != null)
        {
            if (UEGlobal.GetHostPlayer() != null)
            {
                // The total flower count is replaced with the server's total, cast to uint, and
                // then the receive dialog and tip are shown.
                UEGlobal.GetHostPlayer().Flowers = (uint)cmd.total_flowers;
            }

            DlgFlowerReceive dlg = UEGlobal.GetUIMan().OpenDialog<DlgFlowerReceive>(false);
            if (dlg != null)
            {
                dlg.SetData(cmd.recv_flowers, cmd.sender_name);
                dlg.ShowTip(true);
                dlg.PlayEffect(cmd.recv_flowers);
            }
		
			DlgTipMan tip = UEGlobal.GetUIMan().OpenDialog<DlgTipMan>(false);
            if (tip != null)
            {
                tip.ShowFlowerTip(string.Format(UEGlobal.GetString("SEND_FLOWER_RECEIVE_SUCCESS"), cmd.sender_name, cmd.recv_flowers));
            }
        }

        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }
    #endregion

    #region 战场补偿经验
    static int On_GSCmd_Compensate_Exp_Info(UEGSCmd gsCmd)
    {
        UEGSS2CCompensateExpInfo cmd = gsCmd as UEGSS2CCompensateExpInfo;
        if (cmd != null)
        {
            UEExpCompensationMan man = UEGlobal.GetExpCompensation();
            if (man != null)
            {
                // The compensation info message is handed whole to the compensation manager; the
                // exp handler above later calls GetCompensation on the same manager.
                man.ExpCompensationComming(cmd);
            }
        }
        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }
    #endregion

    #region 备用血脉
    static int On_GSCmd_Spare_Blood_Skills(UEGSCmd gsCmd)
    {
        UEGSS2CSpareBloodSkills cmd = gsCmd as UEGSS2CSpareBloodSkills;
        if (cmd != null)
        {
            UESkillBloodMan man = UEGlobal.GetSkillBloodMan();
            if (man != null)
            {
                // Spare blood skills are set on the blood skill manager before an existing blood
                // dialog redraws.
                man.InitSpareSkill(cmd.data);
            }
            DlgSkillBlood dlg1 = UEGlobal.GetUIMan().GetDialog<DlgSkillBlood>();
            if (dlg1 != null)
            {
                dlg1.UpdateShow();
            }
        }
        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }
    #endregion

    #region 联盟技能
    static int On_GsCmd_GAIN_LEAGUE_SKILL_ITEM_RE(UEGSCmd gsCmd)
    {
        UEGSS2CGainLeagueSkillItemRe cmd = gsCmd as UEGSS2CGainLeagueSkillItemRe;
        if (cmd != null)
        {
            int res = cmd.res;
            // Only a failure is acted on, by showing the server error; success changes nothing
            // here.
            if (res != (int)LANRAREL.GS_ERROR.ERR_SUCCESS)
            {
                LANRAREL.GS_ERROR result = (LANRAREL.GS_ERROR)res;
                UEGlobal.NotifyGSError(result, null);
                return (int)CS_ERROR_DEF.CSERR_SUCCEED;
            }
        }
        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }
    static int On_GsCmd_GET_LEAGUE_SKILL_ITEM_INFO_RE(UEGSCmd gsCmd)
    {
        UEGSS2CGetLeagueSkillItemInfoRe cmd = gsCmd as UEGSS2CGetLeagueSkillItemInfoRe;

        if (cmd != null)
        {
            if (UEGlobal.GetSkillLeagueMan() != null)
            {
                // HasGetLeagueAward becomes true for any res other than ERR_SUCCESS. The two
                // castes are cast to LEAGUE_CASTES.
                UEGlobal.GetSkillLeagueMan().HasGetLeagueAward = cmd.res != (int)LANRAREL.GS_ERROR.ERR_SUCCESS;
                UEGlobal.GetSkillLeagueMan().GetAwardLeagueCaste = (LEAGUE_CASTES)cmd.caste;
                UEGlobal.GetSkillLeagueMan().GetCurDayLeagueCaste = (LEAGUE_CASTES)cmd.caste_cur_day;
                UEGlobal.GetSkillLeagueMan().GetCurDayLeagueId = cmd.league_cur_day;

                DlgLeagueWelfare dlg = UEGlobal.GetUIMan().GetDialog<DlgLeagueWelfare>();
                if (dlg != null)
                {
                    dlg.Refresh();
                }
            }
        }
        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }
    #endregion

    static int On_GsCmd_OFFLINE_ROBOT_RE(UEGSCmd gsCmd)
    {
        UEGSS2COfflineRobot cmd = gsCmd as UEGSS2COfflineRobot;
        if (cmd != null)
        {
            if (cmd.retcode != (int)LANRAREL.GS_ERROR.ERR_SUCCESS)
            {
                LANRAREL.GS_ERROR result = (LANRAREL.GS_ERROR)cmd.retcode;
                UEGlobal.ShowNotify(UEGlobal.GetGSErrorMsg(result), DlgTipMan.MessageType.ERROR, false);
                return (int)CS_ERROR_DEF.CSERR_SUCCEED;
            }
            else
            {
                // A successful offline-robot request logs the client out fully.
                UEGlobal.LogOut(UENetDef.LOGOUT_TYPE.LOGOUT_FULL, true);
            }
        }
        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }

    static int On_GsCmd_EXCHANGE_LIMIT_INFO(UEGSCmd gsCmd)
    {
        UEGSS2CExchangeLimitItemInfo cmd = gsCmd as UEGSS2CExchangeLimitItemInfo;
        UEHostUser host = UEGlobal.GetHostUser();
        if (cmd != null && host != null && host.ExchangeLimitMan != null)
        {
            // Daily exchange limits are forwarded only when the message, host user and limit
            // manager all exist.
            host.ExchangeLimitMan.On_GSCmd_Daily_Exchange_Limit_DATA(cmd);
        }

        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }

    //坐骑装备基座升级结果
    static int On_GsCmd_MountEquipSlotCultivate_RE(UEGSCmd gsCmd)
    {
        UEGSS2CMountEquipSlotCultivateRe cmd = gsCmd as UEGSS2CMountEquipSlotCultivateRe;
        UEHostMount host = UEGlobal.GetHostMount();
        if (cmd != null && host != null)
        {
            // The mount manager applies the slot upgrade and returns a result, which goes with the
            // message to the seal upgrade dialog if open.
            DlgMountSealUpgrade.SlotUpgradeResult res = host.OnMsgMountSlotUpgrade(cmd);
            DlgMountSealUpgrade dlg = UIManager.Instance.GetDialog<DlgMountSealUpgrade>();
            if (dlg != null)
            {
                dlg.OnSlotUpgradeMsg(res, cmd);
            }
        }
        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }

    #region 幸运觉醒

    static int On_GsCmd_AwakeInfo_RE(UEGSCmd gscmd)
    {
        UEGSS2CAwakeInfo_Re cmd = gscmd as UEGSS2CAwakeInfo_Re;
        UEHostLuckyAwake man = UEGlobal.GetHostUser().LuckyAwakeMan;
        if (man != null)
        {
            // The awake list is cleared and rebuilt from the first cmd.size entries, so it always
            // matches the server's latest list.
            man.AwakeInfoList().Clear();
            for (int i = 0; i < cmd.size; ++i)
            {
                man.AddAwakeInfo(cmd.infos[i].lucky_id, cmd.infos[i].star, cmd.infos[i].advance);
            }
        }
        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }
    static int On_GsCmd_AwakeLucky_RE(UEGSCmd gscmd)
    {
        UEGSS2CAwakeLucky_Re cmd = gscmd as UEGSS2CAwakeLucky_Re;
        GS_ERROR res = (GS_ERROR)cmd.retCode;
        if (res != GS_ERROR.ERR_SUCCESS)
        {
            UEGlobal.NotifyGSError(res);
            return (int)CS_ERROR_DEF.CSERR_SUCCEED;
        }

        UEHostLuckyAwake man = UEGlobal.GetHostUser().LuckyAwakeMan;
        if (man != null)
        {
            // A newly awakened entry is added with star 0 and advance 1. The success notice shows
            // only when the awake dialog is open.
            man.AddAwakeInfo(cmd.luckyID, 0, 1);
        }

        DlgAwakeInfo dlg = UEGlobal.GetUIMan().GetDialog<DlgAwakeInfo>();
        if (dlg != null)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("LUCKY_AWAKE_SUCCESS"), DlgTipMan.MessageType.SPECIAL);
            dlg.UpdateView();
        }
        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }
    static int On_GsCmd_AwakeStar_RE(UEGSCmd gscmd)
    {
        UEGSS2CAwakeStar_Re cmd = gscmd as UEGSS2CAwakeStar_Re;
        GS_ERROR res = (GS_ERROR)cmd.retCode;
        if (res != GS_ERROR.ERR_SUCCESS)
        {
            UEGlobal.NotifyGSError(res);
            return (int)CS_ERROR_DEF.CSERR_SUCCEED;
        }

        UEHostLuckyAwake man = UEGlobal.GetHostUser().LuckyAwakeMan;
        if (man != null)
        {
            // StarUp gets the new star value from the server rather than an increment.
            man.StarUp(cmd.luckyID, cmd.star);
        }

        DlgAwakeStar dlg = UEGlobal.GetUIMan().GetDialog<DlgAwakeStar>();
        if (dlg != null)
        {
            dlg.UpdateView();
            UEGlobal.ShowNotify(UEGlobal.GetString("AWAKE_STAR_SUCCESS"), DlgTipMan.MessageType.SUCCES, false);
        }
        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }
    static int On_GsCmd_AwakeAdvance_RE(UEGSCmd gscmd)
    {
        UEGSS2CAwakeAdvance_Re cmd = gscmd as UEGSS2CAwakeAdvance_Re;
        GS_ERROR res = (GS_ERROR)cmd.retCode;
        if (res != GS_ERROR.ERR_SUCCESS)
        {
            UEGlobal.NotifyGSError(res);
            return (int)CS_ERROR_DEF.CSERR_SUCCEED;
        }

        UEHostLuckyAwake man = UEGlobal.GetHostUser().LuckyAwakeMan;
        if (man != null)
        {
            // The advance value from the server is stored, and then an open advance dialog is
            // closed.
            man.Advance(cmd.luckyID, cmd.advance);
        }

        DlgAwakeAdvance dlg = UEGlobal.GetUIMan().GetDialog<DlgAwakeAdvance>();
        if (dlg != null)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("LUCKY_ADVANCE_SUCCESS"), DlgTipMan.MessageType.SPECIAL);
            dlg.Close();
        }
        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }
    #endregion

    #region 切换流派
    static int On_GsCmd_HostSwitchProf_RE(UEGSCmd gsCmd)
    {
        UEGSS2CSwitchProf_Re cmd = gsCmd as UEGSS2CSwitchProf_Re;
        if (cmd != null)
        {
            DlgChangeProfession dlg = UEGlobal.GetUIMan().GetDialog<DlgChangeProfession>();
            if (dlg != null)
            {
                // The profession switch reply only goes to the change dialog, and only when it
                // exists.
                dlg.OnChangeProfCmdRe(cmd);
            }
        }
        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }
    #endregion

    #region 宝石转换
    static int On_GsCmd_GemConvert_RE(UEGSCmd gsCmd)
    {
        UEGSS2CGemConvert_Re cmd = gsCmd as UEGSS2CGemConvert_Re;
        if (cmd != null)
        {
            DlgGemChange dlg = UEGlobal.GetUIMan().GetDialog<DlgGemChange>();
            if (dlg != null)
            {
                dlg.OnGemChangeCmdRe(cmd);
            }
        }
        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }
    #endregion

    #region 贤王魂器
    static int On_GsCmd_HorcruxLatticeInfo_RE(UEGSCmd gsCmd)
    {
        UEGSS2CHorcruxLatticeInfo cmd = gsCmd as UEGSS2CHorcruxLatticeInfo;
        if (cmd != null)
        {
            UEHostHorcruxLattice man = UEGlobal.GetHostHorcruxLatticeMan();
            if (man != null)
            {
                // The full lattice info replaces the manager's data through HorcruxLatticeInfoRe.
                man.HorcruxLatticeInfoRe(cmd);
            }
        }
        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }
    static int On_GsCmd_HorcruxLattice_RE(UEGSCmd gsCmd)
    {
        UEGSS2CHorcruxLattice_Re cmd = gsCmd as UEGSS2CHorcruxLattice_Re;
        GS_ERROR res = (GS_ERROR)cmd.retcode;
        UEHostHorcruxLattice man = UEGlobal.GetHostHorcruxLatticeMan();
        if (man != null)
        {
            // Branching goes by op_type alone; retcode is tested only for op_type 2. An unlock
            // always runs, plays its tween and shows its notice.
            if (cmd.op_type == 1)//解锁
            {
                man.HorcruxLatticeRe_unlock(cmd);      
                
                UIManager uiMan = UEGlobal.GetUIMan();
                if (uiMan != null)
                {
                    DlgHorcruxLattice dlg = uiMan.GetDialog<DlgHorcruxLattice>();
                    if (dlg != null)
                    {
                        dlg.play_node_unlock_tween(cmd.node_id);
                    }
                }

                UEGlobal.ShowNotify(UEGlobal.GetString("HORCRUX_LATTICE_NODE_UNLOCK_SUCCESS"), DlgTipMan.MessageType.SPECIAL);
            }
            else if (cmd.op_type == 2)//升级
            {
                // A retcode of 0 plays the upgrade tween. Any other value shows the failure
                // notice, but HorcruxLatticeRe_powerup is still called with the message.
                if (cmd.retcode == 0)
                {
                    man.HorcruxLatticeRe_powerup(cmd);

                    UIManager uiMan = UEGlobal.GetUIMan();
                    if (uiMan != null)
                    {
                        DlgHorcruxLattice dlg = uiMan.GetDialog<DlgHorcruxLattice>();
                        if (dlg != null)
                        {
                            dlg.play_node_upgrade_tween(cmd.node_id);
                        }
                    }
                }
                else 
                {
                    UEGlobal.ShowNotify(UEGlobal.GetString("HORCRUX_LATTICE_NODE_UPGRADE_FAILED"), DlgTipMan.MessageType.ERROR);
                    man.HorcruxLatticeRe_powerup(cmd);
                }
            }
            else if (cmd.op_type == 3)//洗边
            {
                man.HorcruxLatticeRe_washedge(cmd);

                UIManager uiMan = UEGlobal.GetUIMan();
                if (uiMan != null)
                {
                    DlgHorcruxLattice dlg = uiMan.GetDialog<DlgHorcruxLattice>();
                    if (dlg != null)
                    {
                        dlg.play_wash_edge_tween(cmd.node_id);
                    }
                }
            }
        }
        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }
    #endregion

    #region 战功军衔
    public static int On_GSCmd_HOST_MEDAL_INFO(UEGSCmd gsCmd)
    {
        UEGSS2CGetHostMedalInfo cmd = gsCmd as UEGSS2CGetHostMedalInfo;

        UEMilitaryTitleMan man = UEGlobal.GetMilitaryTitleMan();
        if (man != null)
        {
            // The big level, small level and medal info go to the military title manager together.
            man.OnMsgHostMedalInfo(cmd.title_big_level, cmd.title_small_level, cmd.hostMedalInfo);
        }

        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }
    //军衔升级
    public static int On_GSCmd_MILITARY_TITLE_UPGRADE_RE(UEGSCmd gsCmd)
    {
        UEGSS2CMilitaryTitleUpgradeRe cmd = gsCmd as UEGSS2CMilitaryTitleUpgradeRe;

        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host != null && cmd != null)
        {
            // The host's title levels are replaced before the notice and the dialogs refresh.
            host.MilitaryTitleBigLevel = cmd.title_big_level;
            host.MilitaryTitleSmallLevel = cmd.title_small_level;
        }

        {
            UEGlobal.ShowNotify(UEGlobal.GetString("MILITARY_UPGRADE_SUCCESS"), DlgTipMan.MessageType.SPECIAL);

            DlgMilitaryUpgrade dlg = UEGlobal.GetUIMan().GetDialog<DlgMilitaryUpgrade>();
            // The upgrade dialog closes only if it is in upgrade mode. The title level dialog then
            // redraws with -1.
            if (dlg != null && dlg.IsUpgrade())
            {
                dlg.Close();
            }

            DlgMilitaryTitleLevel levelDlg = UEGlobal.GetUIMan().GetDialog<DlgMilitaryTitleLevel>();
            if (levelDlg != null)
            {
                levelDlg.RefreshAllView(-1);
            }

        }

        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }
    //军衔提升
    public static int On_GSCmd_MILITARY_TITLE_ADVANCE_RE(UEGSCmd gsCmd)
    {
        UEGSS2CMilitaryTitleAdvanceRe cmd = gsCmd as UEGSS2CMilitaryTitleAdvanceRe;
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host != null && cmd != null)
        {
            host.MilitaryTitleBigLevel = cmd.title_big_level;
            host.MilitaryTitleSmallLevel = cmd.title_small_level;
        }

        {
            UEGlobal.ShowNotify(UEGlobal.GetString("MILITARY_ADVANCE_SUCCESS"), DlgTipMan.MessageType.SPECIAL);

            DlgMilitaryUpgrade dlg = UEGlobal.GetUIMan().GetDialog<DlgMilitaryUpgrade>();
            if (dlg != null && dlg.IsAdvance())
            {
                dlg.Close();
            }

            DlgMilitaryTitleLevel levelDlg = UEGlobal.GetUIMan().GetDialog<DlgMilitaryTitleLevel>();
            if (levelDlg != null)
            {
                // After an advance, the level dialog redraws at the host's new big level.
                levelDlg.RefreshAllView(host.MilitaryTitleBigLevel);
            }
        }

        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }
    //军衔解锁勋章栏位
    public static int On_GSCmd_MILITARY_TITLE_UNLOCK_MEDAL_RE(UEGSCmd gsCmd)
    {
        UEGSS2CMilitaryTitleUnlockMedalRe cmd = gsCmd as UEGSS2CMilitaryTitleUnlockMedalRe;
        UEMilitaryTitleMan man = UEGlobal.GetMilitaryTitleMan();
        if (man != null && cmd != null)
        {
            // The unlocked medal slot is recorded, and then an open level dialog redraws just that
            // slot.
            man.OnMsgUnlockMedal(cmd.title_big_level, cmd.medal_slot);

            DlgMilitaryTitleLevel levelDlg = UEGlobal.GetUIMan().GetDialog<DlgMilitaryTitleLevel>();
            if (levelDlg != null)
            {
                levelDlg.RefreshMedalSlot(cmd.title_big_level, cmd.medal_slot);
            }
        }
        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }
    //军衔栏位镶嵌勋章
    public static int On_GSCmd_MILITARY_TITLE_INLAY_MEDAL_RE(UEGSCmd gsCmd)
    {
        UEGSS2CMilitaryTitleInlayMedalRe cmd = gsCmd as UEGSS2CMilitaryTitleInlayMedalRe;
        UEMilitaryTitleMan man = UEGlobal.GetMilitaryTitleMan();
        if (man != null && cmd != null)
        {
            // The medal item is built from its id and content with count 1. The slot is updated
            // before InlayMedalRe.
            UEIvtrMedal medal = UEIvtrItem.CreateItem((uint)cmd.medal_id, 0, 1, cmd.content) as UEIvtrMedal;

            man.OnMsgMedalSlotInfo(cmd.military_big_level, cmd.medal_slot, medal);
            man.InlayMedalRe(cmd.military_big_level, cmd.medal_slot, cmd.item_index);
        }
        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }
    //军衔栏位卸下勋章
    public static int On_GSCmd_MILITARY_TITLE_UNLAY_MEDAL_RE(UEGSCmd gsCmd)
    {
        UEGSS2CMilitaryTitleUnlayMedalRe cmd = gsCmd as UEGSS2CMilitaryTitleUnlayMedalRe;
        UEMilitaryTitleMan man = UEGlobal.GetMilitaryTitleMan();
        if (man != null && cmd != null)
        {
            // Passing null clears the slot before UnlayMedalRe runs.
            man.OnMsgMedalSlotInfo(cmd.military_big_level, cmd.medal_slot, null);
            man.UnlayMedalRe(cmd.military_big_level, cmd.medal_slot);
        }
        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }
    //勋章升级
    public static int On_GSCmd_MILITARY_MEDAL_UPGRADE_RE(UEGSCmd gsCmd)
    {
        UEGSS2CMilitaryMedalUpgradeRe cmd = gsCmd as UEGSS2CMilitaryMedalUpgradeRe;
        UEMilitaryTitleMan man = UEGlobal.GetMilitaryTitleMan();
        if (man != null && cmd != null)
        {
            man.UpgradeMedalRe(cmd.big_level, cmd.index, cmd.medal_tid, cmd.medal_level);
        }
        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }
    //勋章分解
    public static int On_GSCmd_MILITARY_MEDAL_DECOMPOSE_RE(UEGSCmd gsCmd)
    {
        UEGSS2CMilitaryMedalDecomposeRe cmd = gsCmd as UEGSS2CMilitaryMedalDecomposeRe;
        UEMilitaryTitleMan man = UEGlobal.GetMilitaryTitleMan();
        if (man != null && cmd != null)
        {
            man.DecomposeMedalRe();
        }
        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }
    #endregion

    #region 通用培育
    public static int On_GSCmd_GENERAL_GROWTH_OP_RE(UEGSCmd gsCmd)
    {
        UEGSS2CGeneralGrowthOpRe cmd = gsCmd as UEGSS2CGeneralGrowthOpRe;
        UECommonCultivateMan man = UEGlobal.GetCommonCultivateMan();
        if (man != null)
        {
            // The manager is updated before the dialog reacts. BreakRe treats upgrade_suc == 0 as
            // success.
            man.OnReceiveServerInfo(cmd.lib_id, cmd.pack_id, cmd.level, cmd.blessing, cmd.train);
        }

        DlgCommonCultivate dlg = UEGlobal.GetUIMan().GetDialog<DlgCommonCultivate>();
        if (dlg != null)
        {
            if (cmd.op_type == (int)OP_GENERAL_GROWTH_GODDESS.OGG_UNLOCK)
            {
                dlg.UnlockRe(cmd.lib_id, cmd.pack_id);
            }
            if (cmd.op_type == (int)OP_GENERAL_GROWTH_GODDESS.OGG_UPGRADE)
            {
                dlg.UpgradeRe(cmd.lib_id, cmd.pack_id, cmd.train_index);
            }
            if (cmd.op_type == (int)OP_GENERAL_GROWTH_GODDESS.OGG_BREAK)
            {
                dlg.BreakRe(cmd.upgrade_suc == 0, cmd.lib_id, cmd.pack_id);
            }
        }
        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }

    public static int On_GSCmd_GENERAL_GROWTH_INFO(UEGSCmd gsCmd)
    {
        UEGSS2CGeneralGrowthInfo cmd = gsCmd as UEGSS2CGeneralGrowthInfo;
        UECommonCultivateMan man = UEGlobal.GetCommonCultivateMan();
        if (man != null)
        {
            man.OnReceiveServerInfo(cmd);
        }
        return (int)CS_ERROR_DEF.CSERR_SUCCEED;
    }
    #endregion

    #endregion

    #region 消息注册

    public static void RegistGSCmdHost(UEGSCmdHandler handler)
    {
        // Registers every handler in this file with the dispatcher. A null handler registers
        // nothing, and a handler left out of this list is never called.
        if (handler == null)
        {
            return;
        }

        //--------------玩家消息注册-----------------
        handler.RegisterCmdHandler((int)GSCMD_General_DEF.GS_CMD_NOTIFY_HOST_POS, On_GSCmd_NOTIFY_HOST_POS);
        // The stop-attack handler only casts its message.
        handler.RegisterCmdHandler((int)GSCMD_General_DEF.GS_CMD_NOTIFY_HOST_STOP_ATTACK, On_GSCmd_NOTIFY_HOST_STOP_ATTACK);
        handler.RegisterCmdHandler((int)GSCMD_Play_DEF.GS_CMD_NOTIFY_HOST_DIED, On_GSCmd_NOTIFY_HOST_DIED);
        handler.RegisterCmdHandler((int)GSCMD_Play_DEF.GS_CMD_RECEIVE_EXP, On_GSCmd_RECEIVE_EXP);
        handler.RegisterCmdHandler((int)GSCMD_Play_DEF.GS_CMD_UNSELECT, On_GSCmd_UNSELECT);
        handler.RegisterCmdHandler((int)GSCMD_Play_DEF.GS_CMD_SELECT_TARGET, On_GSCmd_SELECT_TARGET);
        handler.RegisterCmdHandler((int)GSCMD_Play_DEF.GS_CMD_OWN_EXT_PROP, On_GSCmd_Own_Ext_Prop);

        //--------------技能消息注册-----------------
        handler.RegisterCmdHandler((int)GSCMD_Skill_DEF.GS_CMD_HOST_SKILL_DATA, On_GSCmd_Host_Skill_Data);
        // Skill messages map to handlers by GSCMD_Skill_DEF id.
        handler.RegisterCmdHandler((int)GSCMD_Skill_DEF.GS_CMD_HOST_LEARN_SKILL, On_GSCmd_Host_Learn_Skill);
        handler.RegisterCmdHandler((int)GSCMD_Skill_DEF.GS_CMD_STOP_SKILL, On_GSCmd_Stop_Skill);
        handler.RegisterCmdHandler((int)GSCMD_Skill_DEF.GS_CMD_COOLDOWN_DATA, On_GSCmd_CoolDown_Data);
        handler.RegisterCmdHandler((int)GSCMD_Skill_DEF.GS_CMD_SET_COOLDOWN, On_GSCmd_Set_CoolDown);
        handler.RegisterCmdHandler((int)GSCMD_Skill_DEF.GS_CMD_NOTIFY_SEAL, On_GSCmd_Notify_Seal);
        handler.RegisterCmdHandler((int)GSCMD_Skill_DEF.GS_CMD_DISPEL_SEAL, On_GSCmd_Dispel_Seal);
        handler.RegisterCmdHandler((int)GSCMD_Skill_DEF.GS_CMD_UPDATE_SELF_SPEED, On_GSCmd_Update_Self_Speed);

        //QTE
        handler.RegisterCmdHandler((int)GSCMD_QTE_DEF.GS_CMD_PLAYER_QTE_NOTIFY, On_GSCmd_PLAYER_QTE_NOTIFY);

        //换装系统
        handler.RegisterCmdHandler((int)GSCMD_SKIN_DEF.GS_SKIN_CMD_PLAYER_SKIN_DATA, On_GSCmd_Player_Skin_Data);
        handler.RegisterCmdHandler((int)GSCMD_SKIN_DEF.GS_SKIN_CMD_UNLOCK, On_GSCmd_Player_Unlock_Skin);

        //坐骑系统
        handler.RegisterCmdHandler((int)GSCMD_MOUNT_DEF.GS_MOUNT_CMD_MOUNT_INFO, On_GSCmd_Mount_Info);// 坐骑信息
        // Mount messages use GSCMD_MOUNT_DEF ids; both invite and apply flows have separate reply
        // ids.
        handler.RegisterCmdHandler((int)GSCMD_MOUNT_DEF.GS_CMD_MOUNT_UPGRADE, On_GSCmd_Mount_Upgrade);// 坐骑星星升级协议
        handler.RegisterCmdHandler((int)GSCMD_MOUNT_DEF.GS_CMD_MOUNT_BREAK, On_GSCmd_Mount_Break);// 坐骑升阶协议
        handler.RegisterCmdHandler((int)GSCMD_MOUNT_DEF.GS_CMD_MOUNT_RIDE, On_GSCmd_Mount_Ride);// 坐骑骑行停止
        handler.RegisterCmdHandler((int)GSCMD_MOUNT_DEF.GS_CMD_MOUNT_RIDE_INVITE, On_GSCmd_Mount_Ride_Invite);// 坐骑邀请骑行
        handler.RegisterCmdHandler((int)GSCMD_MOUNT_DEF.GS_CMD_MOUNT_RIDE_INVITE_REPLY, On_GSCmd_Mount_Ride_Ride_InviteReply);// 坐骑回复邀请骑行
        handler.RegisterCmdHandler((int)GSCMD_MOUNT_DEF.GS_CMD_MOUNT_RIDE_JOIN, On_GSCmd_Mount_Ride_Join);// 坐骑通知被邀请者已加入骑行
        handler.RegisterCmdHandler((int)GSCMD_MOUNT_DEF.GS_CMD_MOUNT_RIDE_APPLY, On_GSCmd_Mount_Ride_Apply);// 坐骑请求骑行
        handler.RegisterCmdHandler((int)GSCMD_MOUNT_DEF.GS_CMD_MOUNT_RIDE_APPLY_REPLY, On_GSCmd_Mount_Ride_Ride_ApplyReply);// 坐骑骑行请求回复
        handler.RegisterCmdHandler((int)GSCMD_MOUNT_DEF.GS_CMD_MOUNT_RIDE_CANCEL, On_GSCmd_Mount_Ride_Cancle);// 坐骑撤销骑行
        handler.RegisterCmdHandler((int)GSCMD_MOUNT_DEF.GS_CMD_MOUNT_TIME_LIMIT_ACTIVE, On_GSCmd_Mount_Time_Limit_Active);// 坐骑限时激活剩余时间
        handler.RegisterCmdHandler((int)GSCMD_MOUNT_DEF.GS_CMD_MOUNT_UNLOCK, On_GsCmd_Mount_Unlock);// 坐骑解锁
        handler.RegisterCmdHandler((int)GSCMD_MOUNT_DEF.GS_CMD_MOUNT_EQUIP, On_GsCmd_Mount_Equip);// 坐骑装备坐骑成功返回
        handler.RegisterCmdHandler((int)GSCMD_MOUNT_DEF.GS_CMD_MOUNT_UNLOAD_EQUIP, On_GsCmd_Mount_Unload_Equip);// 坐骑卸下装备成功返回
        handler.RegisterCmdHandler((int)GSCMD_MOUNT_DEF.GS_CMD_MOUNT_EQUIP_INFO, On_GsCmd_Mount_Equip_Info);// 坐骑系统装备信息
        handler.RegisterCmdHandler((int)GSCMD_MOUNT_DEF.GS_CMD_Mount_EQUIP_EMPOWER_RE, On_GsCmd_Mount_Equip_Empower_Re);//坐骑装备强化结果返回
        handler.RegisterCmdHandler((int)GSCMD_MOUNT_DEF.GS_CMD_Mount_EQUIP_UPGRADE_RE, On_GsCmd_Mount_Equip_Upgrade_Re);//坐骑装备升级结果返回

        //声望系统
        handler.RegisterCmdHandler((int)GSCMD_Play_DEF.GS_CMD_PLAYER_REPUTATION, On_GSCmd_Player_Reputation);
        // Reputation, sanctuary, vital and cash messages all use GSCMD_Play_DEF ids.
        handler.RegisterCmdHandler((int)GSCMD_Play_DEF.GS_CMD_PLAYER_REPUTATION_CHANGE, On_GSCmd_Player_Reputation_Change);
        handler.RegisterCmdHandler((int)GSCMD_Play_DEF.GS_CMD_HOST_ENTER_SANCTUARY, On_GSCmd_HOST_ENTER_SANCTUARY);
        handler.RegisterCmdHandler((int)GSCMD_Play_DEF.GS_CMD_HOST_LEAVE_SANCTUARY, On_GSCmd_HOST_LEAVE_SANCTUARY);
        handler.RegisterCmdHandler((int)GSCMD_Play_DEF.GS_CMD_VITAL_INFO, On_GSCmd_VITAL_INFO);
        handler.RegisterCmdHandler((int)GSCMD_Play_DEF.GS_CMD_HOST_BIND_CASH, On_GSCmd_HOST_BIND_CASH);
        handler.RegisterCmdHandler((int)GSCMD_Play_DEF.GS_CMD_GET_OWN_BIND_CASH, On_GSCmd_GET_OWN_BIND_CASH);
        handler.RegisterCmdHandler((int)GSCMD_Play_DEF.GS_CMD_HOST_CASH, On_GSCmd_HOST_CASH);
        handler.RegisterCmdHandler((int)GSCMD_Play_DEF.GS_CMD_PLAYER_ACCOUNT_REPUTATION, On_GSCmd_PLAYER_ACCOUNT_REPUTATION);
        handler.RegisterCmdHandler((int)GSCMD_Play_DEF.GS_CMD_PLAYER_CHANGE_ACCOUNT_REPUTATION, On_GSCmd_PLAYER_CHANGE_ACCOUNT_REPUTATION);
        handler.RegisterCmdHandler((int)GSCMD_Play_DEF.GS_CMD_PLAYER_SET_FORCE_ATTACK_RE, On_GSCmd_PLAYER_SET_FORCE_ATTACK_RE);
        //复活
        handler.RegisterCmdHandler((int)GSCMD_Play_DEF.GS_CMD_HOST_RESURRECT_INFO, On_GSCmd_Host_Resurrect_Info);
        //竞技场
        handler.RegisterCmdHandler((int)GSCMD_Play_DEF.GS_CMD_HOST_OFFLINE_ARENA_INFO, On_GSCmd_HOST_OFFLINE_ARENA_INFO);
        handler.RegisterCmdHandler((int)GSCMD_Play_DEF.GS_CMD_HOST_OFFLINE_ARENA_OPEN, On_GSCmd_HOST_OFFLINE_ARENA_OPEN);

        //自由pvp模式
        handler.RegisterCmdHandler((int)GSCMD_Play_DEF.GS_CMD_ENABLE_FREE_PVP_MODE, On_GSCmd_Enable_Free_Pvp_Model);

        handler.RegisterCmdHandler((int)GSCMD_Play_DEF.GS_CMD_INSTANCE_EVA_TIMEOUT, On_GSCmd_INSTANCE_EVA_TIMEOUT);

        //商城
        handler.RegisterCmdHandler((int)GSCMD_Play_DEF.GS_CMD_FAST_SHOPPING_RE, On_GSCmd_FAST_SHOPPING_RE);

        //---道具变为铜钱返回---
        handler.RegisterCmdHandler((int)GSCMD_Play_DEF.GS_CMD_ITEM_TO_MONEY, On_GSCmd_ITEM_TO_MONEY);

        //翅膀系统
        handler.RegisterCmdHandler((int)GSCMD_WING_DEF.GS_WING_INFO, On_GSCmd_WING_INFO);
        // Wing messages, including other players' wing info.
        handler.RegisterCmdHandler((int)GSCMD_WING_DEF.GS_WING_TRAIN_RE, On_GSCmd_WING_TRAIN_RE);
        handler.RegisterCmdHandler((int)GSCMD_WING_DEF.GS_WING_UPGRADE_RE, On_GSCmd_WING_UPGRADE_RE);
        handler.RegisterCmdHandler((int)GSCMD_WING_DEF.GS_WING_PLAYER_INFO, On_GSCmd_PLAYER_WING);
        handler.RegisterCmdHandler((int)GSCMD_WING_DEF.GS_WING_TIME_LIMIT_INFO, On_GSCmd_WING_TIME_LIMIT_INFO);

        //翅膀淬炼
        handler.RegisterCmdHandler((int)GSCMD_WINGQUENCH_DEF.GS_WINGQUENCH_RE, On_GsCmd_WINGQUENCH_RE);
        handler.RegisterCmdHandler((int)GSCMD_WINGQUENCH_DEF.GS_WINGQUENCH_RESULT_CONFIRM_RE, On_GsCmd_WINGQUENCH_RESULT_CONFIRM_RE);

        //公共CD消息
        handler.RegisterCmdHandler((int)GSCMD_COOLTIME_DEF.GS_CMD_LONG_COOLDOWN_DATA, On_GSCmd_LONG_COOLDONW_DATA);
        handler.RegisterCmdHandler((int)GSCMD_COOLTIME_DEF.GS_CMD_SET_LONG_COOLDOWN, On_GSCmd_SET_LONG_COOLDOWN);

        //发来角色疲劳值
        handler.RegisterCmdHandler((int)GSCMD_Play_DEF.GS_CMD_FATIGUE_INFO, On_GSCmd_FATIGUE_INFO);
        //宝石镶嵌结果
        handler.RegisterCmdHandler((int)GSCMD_GEM_DEF.GS_CMD_INLAY_GEM_RESULT, On_GSCmd_INLAY_GEM_RESULT);
        // Gem results each share the error-first pattern.
        handler.RegisterCmdHandler((int)GSCMD_GEM_DEF.GS_CMD_REMOVE_GEM_REUSLT, On_GSCmd_REMOVE_GEM_REUSLT);
        handler.RegisterCmdHandler((int)GSCMD_GEM_DEF.GS_CMD_COMPOSE_GEM_RESULT, On_GSCmd_COMPOSE_GEM_RESULT);
        handler.RegisterCmdHandler((int)GSCMD_GEM_DEF.GS_CMD_REFINE_RESULT, On_GSCmd_REFINE_RESULT);

        //复苏
        handler.RegisterCmdHandler((int)GSCMD_Play_DEF.GS_CMD_PLAYER_BE_HEALED, On_GSCmd_Player_Be_Healed);
        handler.RegisterCmdHandler((int)GSCMD_Play_DEF.GS_CMD_NOTIFY_HEALER, On_GSCmd_Notify_Healer);

        //需要判断对象是否有效
        handler.RegisterCmdHandler((int)GSCMD_General_DEF.GS_CMD_OBJECT_IS_INVALID, On_GSCmd_Object_Is_Invalid);

        //场景变量更新充公通知
        handler.RegisterCmdHandler((int)GSCMD_PLAY_DEF.GS_CMD_SCENE_VAR_UPDATE, On_GSCmd_Scene_Var_Update);

        //鲜花系统
        handler.RegisterCmdHandler((int)GSCMD_PLAY_DEF.GS_CMD_RECEIVE_FLOWERS, On_GSCmd_Receive_Flowers);

        //战场额外补偿结果
        handler.RegisterCmdHandler((int)GSCMD_PLAY_DEF.GS_CMD_COMPENSATE_EXP_INFO, On_GSCmd_Compensate_Exp_Info);

        //五代战纹新功能
        handler.RegisterCmdHandler((int)GSCMD_PLAY_DEF.GS_CMD_SPARE_BLOOD_SKILLS, On_GSCmd_Spare_Blood_Skills);

        //联盟技能
        handler.RegisterCmdHandler((int)GSCMD_PLAY_DEF.GS_CMD_GAIN_LEAGUE_SKILL_ITEM_RE, On_GsCmd_GAIN_LEAGUE_SKILL_ITEM_RE);
        // League skill handlers.
        handler.RegisterCmdHandler((int)GSCMD_PLAY_DEF.GS_CMD_GET_LEAGUE_SKILL_ITEM_INFO_RE, On_GsCmd_GET_LEAGUE_SKILL_ITEM_INFO_RE);

        //离线挂机
        handler.RegisterCmdHandler((int)GSCMD_PLAY_DEF.GS_CMD_OFFLINE_ROBOT_RE, On_GsCmd_OFFLINE_ROBOT_RE);

        //兑换外显称号
        handler.RegisterCmdHandler((int)GSCMD_PLAY_DEF.GS_CMD_EXCHANGE_LIMIT_INFO, On_GsCmd_EXCHANGE_LIMIT_INFO);
        //伴生宠系统
        handler.RegisterCmdHandler((int)GSCMD_PLAY_DEF.GS_CMD_MOUNT_EQUIP_SLOTCULTIVATE_RE, On_GsCmd_MountEquipSlotCultivate_RE);
        //幸运时分
        handler.RegisterCmdHandler((int)GSCMD_PLAY_DEF.GS_CMD_AWAKE_INFO_RE, On_GsCmd_AwakeInfo_RE);
        // Awake handlers.
        handler.RegisterCmdHandler((int)GSCMD_PLAY_DEF.GS_CMD_AWAKE_LUCKY_RE, On_GsCmd_AwakeLucky_RE);
        handler.RegisterCmdHandler((int)GSCMD_PLAY_DEF.GS_CMD_AWAKE_STAR_RE, On_GsCmd_AwakeStar_RE);
        handler.RegisterCmdHandler((int)GSCMD_PLAY_DEF.GS_CMD_AWAKE_ADVANCE_RE, On_GsCmd_AwakeAdvance_RE);
        //流派系统
        handler.RegisterCmdHandler((int)GSCMD_PLAY_DEF.GS_CMD_SWITCHPROF_RE, On_GsCmd_HostSwitchProf_RE);
        //宝石转换
        handler.RegisterCmdHandler((int)GSCMD_PLAY_DEF.GS_CMD_GEM_CONVERT_RE, On_GsCmd_GemConvert_RE);
        //贤王魂器
        handler.RegisterCmdHandler((int)GSCMD_PLAY_DEF.GS_CMD_HORCRUX_LATTICE_INFO_RE, On_GsCmd_HorcruxLatticeInfo_RE);
        // Lattice handlers.
        handler.RegisterCmdHandler((int)GSCMD_PLAY_DEF.GS_CMD_HORCRUX_LATTICE_RE, On_GsCmd_HorcruxLattice_RE);
        
        //战功军衔
        handler.RegisterCmdHandler((int)GSCMD_PLAY_DEF.GS_CMD_MILITARY_INFO, On_GSCmd_HOST_MEDAL_INFO);
        // Military title handlers.
        handler.RegisterCmdHandler((int)GSCMD_PLAY_DEF.GS_CMD_MILITARY_TITLE_UPGRADE_RE, On_GSCmd_MILITARY_TITLE_UPGRADE_RE);
        handler.RegisterCmdHandler((int)GSCMD_PLAY_DEF.GS_CMD_MILITARY_TITLE_ADVANCE_RE, On_GSCmd_MILITARY_TITLE_ADVANCE_RE);
        handler.RegisterCmdHandler((int)GSCMD_PLAY_DEF.GS_CMD_MILITARY_TITLE_UNLOCK_MEDAL_RE, On_GSCmd_MILITARY_TITLE_UNLOCK_MEDAL_RE);
        handler.RegisterCmdHandler((int)GSCMD_PLAY_DEF.GS_CMD_MILITARY_TITLE_INLAY_MEDAL_RE, On_GSCmd_MILITARY_TITLE_INLAY_MEDAL_RE);
        handler.RegisterCmdHandler((int)GSCMD_PLAY_DEF.GS_CMD_MILITARY_TITLE_UNLAY_MEDAL_RE, On_GSCmd_MILITARY_TITLE_UNLAY_MEDAL_RE);
        handler.RegisterCmdHandler((int)GSCMD_PLAY_DEF.GS_CMD_MILITARY_MEDAL_DECOMPOSE_RE, On_GSCmd_MILITARY_MEDAL_DECOMPOSE_RE);
        handler.RegisterCmdHandler((int)GSCMD_PLAY_DEF.GS_CMD_MILITARY_MEDAL_UPGRADE_RE, On_GSCmd_MILITARY_MEDAL_UPGRADE_RE);

        //通用培育
        handler.RegisterCmdHandler((int)GSCMD_PLAY_DEF.GS_CMD_GENERAL_GROWTH_OP_RE, On_GSCmd_GENERAL_GROWTH_OP_RE);
        // General growth info.
        handler.RegisterCmdHandler((int)GSCMD_PLAY_DEF.GS_CMD_GENERAL_GROWTH_INFO, On_GSCmd_GENERAL_GROWTH_INFO);
    }

    #endregion
}
