/*
 * Fills the equipment detail panel in order: title, base and reinforce properties, advance,
 * addons, gems and soul. It then re-inits a one-cell fit-content scroll view. The sections are
 * stacked vertically: LocalPos holds the bottom edge, in Content space, of the last section laid
 * out. Each SetLocalPos moves the next section so its top sits at LocalPos, then records that
 * section's new bottom. The call order in Init is therefore the layout order, and UpdateReinforce
 * must run first because it seeds LocalPos. Tick polls the scroll view to show a hint while the
 * content is not scrolled near its end.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DlgEquipHoverMsg : DlgChild
{
    public DlgInventoryItem _inventoryItem;
    public UILabel _name;
    public UILabel _fightValue;
    public UILabel _prof;
    public UILabel _lv;


    public Transform Content;           // 裁剪视口的中心

    public Transform ReinforceCon;      //基础属性部分
    public UILabel[] _baseProps;        // 基础属性
    public UILabel _reinforceLv;        // 强化等级


    public Transform AdvanceCon;        // 进阶等级
    public UILabel AdvanceLv;
    public UILabel AdvanceProps;


    public Transform AddonCon;          // 附加属性
    public UILabel AddonProps;          // 附加属性 


    public Transform GemCon;            // 宝石
    public DlgInventoryItem[] GemItems;
    public UILabel[] GemProps;          //宝石属性描述
    public UILabel[] GemPropValue;       //宝石属性值
    public GameObject[] GemLocks;        //宝石锁


    public Transform SoulCon;               //装备器魂（洗练）
    public UILabel SoulReinforceLv;
    public DlgEquipSoulItem SoulItem;
    public UILabel SoulBaseProp;            //基础属性
    public UILabel SoulAddonProps;          //附加

    public DlgFitContentScrollView ScrollView;      //裁剪视口
    public DlgFitContentScrollCell FitCell;         // 适应ScrollView的cell

    public GameObject ToBottomTip;
    
    UEIvtrEquip mCurEquip;
    /// <summary>
    /// LocalPos is a y value in Content's local space. mInterval is the default gap below a
    /// section.
    /// </summary>
    float LocalPos = 0; //记录当前锚点位置
    float mInterval = 10; //下方节点空隙

    /// <summary>
    /// Gem bonus ratio taken from the advance star config. Init resets it, UpdateAdvance sets it
    /// and UpdateGem reads it, so UpdateAdvance must run before UpdateGem.
    /// </summary>
    float mAdvanceGem;

    UECounter mCounter;
    public override void OnInit()
    {
        base.OnInit();
        // Tick feeds the counter the elapsed milliseconds, and its period is set to 100.
        mCounter = new UECounter();
        mCounter.period = 100;
    }
    public void Init(UEIvtrEquip curEquip, UIDataIvtrItem itemData)
    {
        // Reset so a bonus from the previously shown equipment is not applied to this one's gems.
        mAdvanceGem = 0;

        mCurEquip = curEquip;
        UpdateTitle();
        UpdateReinforce();
        UpdateAdvance();
        UpdateAddon();
        UpdateGem();
        UpdateSoul();

        // The scroll view gets only FitCell as its content. It is not re-inited when either the
        // scroll view or FitCell is missing.
        List<DlgGridCell> cells = new List<DlgGridCell>();
        if (FitCell != null)
        {
            cells.Add(FitCell);
        }
        if (ScrollView != null && FitCell != null)
        {
            ScrollView.Init(cells);
            ScrollView.UpdateView(-1);
        }
    }

    private void UpdateTitle()
    {
        if (_inventoryItem != null)
        {
            _inventoryItem.SetItem(mCurEquip);
        }
        if (_name != null)
        {
            _name.text = mCurEquip.Name;
        }

        if (_fightValue != null)
        {
            _fightValue.text = string.Format(UEGlobal.GetString("EQUIP_PROP_FIGHT_POWER"),
                mCurEquip.GetFinalFightPower(false));
        }
        if (_prof != null)
        {
            _prof.text = mCurEquip.GetProfReqDesc();
        }
        if (_lv != null)
        {
            _lv.text = mCurEquip.GetLevelRequirement().ToString();
            // The level label turns red when the host player's level is below the equipment's
            // requirement.
            _lv.color = UEGlobal.GetHostPlayer().Level < mCurEquip.GetLevelRequirement()
                ? Color.red
                : Color.white;
        }
    }

    private void UpdateReinforce()
    {
        if (_baseProps != null)
        {
            List<string> lstBaseProps = mCurEquip.GetBasePropDesc(false);
            // Labels beyond the number of descriptions are hidden. Example: three labels and two
            // properties leave the third label inactive.
            for (int i = 0; i < _baseProps.Length; i++)
            {
                if (lstBaseProps != null && lstBaseProps.Count > 0 && i < lstBaseProps.Count)
                {
                    _baseProps[i].gameObject.SetActive(true);
                    _baseProps[i].text = lstBaseProps[i];
                }
                else
                {
                    _baseProps[i].gameObject.SetActive(false);
                }
            }
        }

        if (_reinforceLv != null)
        {
            _reinforceLv.text = string.Format(UEGlobal.GetString("EQUIP_PROP_REINFORCE_LV"), mCurEquip.EquipProp.reinforceLv);
        }
        //更新底节点
        Bounds bound = NGUIMath.CalculateRelativeWidgetBounds(Content, ReinforceCon);
        LocalPos = bound.center.y - bound.extents.y - mInterval;
    }

    private void UpdateAdvance()
    {
        bool bShowAdvance = false;
        UEIvtrEquipAdvance equipAdvanceInfo = mCurEquip.GetEquipAdvanceInfo();
        // The section is shown only when the equipment can advance and has already advanced.
        if (equipAdvanceInfo != null && equipAdvanceInfo.CanEquipAdvance() && equipAdvanceInfo.IsEquipAdvanced())
        {
            bShowAdvance = true;
        }

        if (AdvanceCon != null)
        {
            AdvanceCon.gameObject.SetActive(bShowAdvance);
        }

        //不显示进阶信息
        if (equipAdvanceInfo == null || AdvanceCon == null || !bShowAdvance)
        {
            return;
        }

        //等级显示
        if (AdvanceLv != null)
        {
            AdvanceLv.text = string.Format(UEGlobal.GetString("EQUIP_PROP_ADVANCE_LV"),
                equipAdvanceInfo.GetCurrentEquipAdvanceLevel());
        }

        //属性描述
        if (AdvanceProps != null)
        {
            List<string> lstBaseProps = new List<string>();
            //1.基础属性
            EquipAdvanceProp[] curAdvanceStarsInfo = equipAdvanceInfo.GetCurrentEquipAdvanceStarsInfo();
            if (curAdvanceStarsInfo != null)
            {
                //获取开放属性的数量
                int openCount = equipAdvanceInfo.GetCurrentEquipPropOpenNum();
                float ratio = 0;
                // Only the first openCount entries are read; the loop stops at the first index
                // that is not open. Entries whose combined previous and present ratio is 0 are
                // skipped.
                for (int i = 0; i < curAdvanceStarsInfo.Length; i++)
                {
                    //总属性没开放，不显示
                    if (i >= openCount)
                    {
                        break;
                    }
                    ratio = curAdvanceStarsInfo[i].ratio_pervious + curAdvanceStarsInfo[i].ratio_present;
                    //进阶1234显示一条
                    if (ratio == 0)
                    {
                        continue;
                    }

                    DATA_TYPE type;
                    REFINE_ADDON_CONFIG refineAddonConfig =
                        UEGlobal.GetDataMan()
                            .GetData((uint) curAdvanceStarsInfo[i].RefineId, ID_SPACE.ID_SPACE_CONFIG, out type) as
                            REFINE_ADDON_CONFIG;
                    if (refineAddonConfig == null)
                    {
                        continue;
                    }

                    AddonProp prop = new AddonProp();
                    prop.refineAddonConf = refineAddonConfig;
                    prop.type = refineAddonConfig.prop_type;
                    prop.isInt = refineAddonConfig.diff == 0;
                    // diff equal to 0 marks an int property, whose value is truncated by the cast.
                    // Example: high 200 with ratio 0.15 gives 30.
                    if (refineAddonConfig.diff == 0)
                    {
                        prop.intValue = (int) (refineAddonConfig.high* ratio);
                    }
                    else
                    {
                        prop.floatValue = refineAddonConfig.high*ratio;
                    }
                    lstBaseProps.Add(prop.GetDesc());
                }
            }
            //2.额外属性
            EQUIP_TRAIN_CONFIG advanceLevelStar = equipAdvanceInfo.GetCurEquipAdvanceLevelStarConfig();
            if (advanceLevelStar != null)
            {
                // Each star bonus is shown only when above 0, scaled by 100 and converted with
                // UEMathUtil.FloatToInt. A gem bonus also sets mAdvanceGem for UpdateGem.
                if (advanceLevelStar.reinforce_prop_add> 0)
                {
                    lstBaseProps.Add(string.Format(UEGlobal.GetString("EQUIPADVANCE_STRENGTHEN_EFFECT1"),
                        BelraVex.UEMathUtil.FloatToInt(advanceLevelStar.reinforce_prop_add*100, 0).ToString()));
                }
                if (advanceLevelStar.gem_prop_add>0)
                {
                    mAdvanceGem = advanceLevelStar.gem_prop_add;
                    lstBaseProps.Add(string.Format(UEGlobal.GetString("EQUIPADVANCE_STRENGTHEN_EFFECT2"),
                        BelraVex.UEMathUtil.FloatToInt(advanceLevelStar.gem_prop_add*100, 0).ToString()));
                }
                if (advanceLevelStar.refine_prop_add > 0)
                {
                    lstBaseProps.Add(string.Format(UEGlobal.GetString("EQUIPADVANCE_STRENGTHEN_EFFECT3"),
                        BelraVex.UEMathUtil.FloatToInt(advanceLevelStar.refine_prop_add*100, 0).ToString()));
                }
            }

            // Lines are joined with a newline after every entry except the last, so the label ends
            // without a blank line.
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 0; i < lstBaseProps.Count; i++)
            {
                if (i == lstBaseProps.Count - 1)
                {
                    sb.Append(lstBaseProps[i]);
                }
                else
                {
                    sb.AppendLine(lstBaseProps[i]);
                }
            }
            //显示
            AdvanceProps.text = sb.ToString();

            sb = null;
            lstBaseProps = null;
        }
        //更新底节点
        SetLocalPos(AdvanceCon, 0);
    }

    private void UpdateAddon()
    {
        List<string> lstAddonDesc = new List<string>();

        // With detail data ready, the full addon descriptions are listed. Otherwise the same
        // placeholder string is repeated once per addon, so only the count shows.
        if (mCurEquip.DetailDataReady)
        {
            //已探知
            List<string> results = mCurEquip.GetAddonDesc(false, false);
            for (int i = 0; i < results.Count; i++)
            {
                lstAddonDesc.Add(results[i]);
            }
        }
        else
        {
            //未探知 显示数量
            int num = mCurEquip.GetAddonPropsNum();
            string str = UEGlobal.GetString("EQUIP_ADDON_EMPTY");
            for (int i = 0; i < num; i++)
            {
                lstAddonDesc.Add(str);
            }
        }

        if (AddonProps != null)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 0; i < lstAddonDesc.Count; i++)
            {
                if (i == lstAddonDesc.Count - 1)
                {
                    sb.Append(lstAddonDesc[i]);
                }
                else
                {
                    sb.AppendLine(lstAddonDesc[i]);
                }
            }
            AddonProps.text = sb.ToString();
            sb = null;
            lstAddonDesc = null;
        }

        if (AddonCon != null)
        {
            // A non-zero restInterval replaces mInterval. LocalPos becomes this block's bottom
            // minus -10, so the next section starts 10 units above that bottom.
            SetLocalPos(AddonCon, -10);
        }
    }

    private void UpdateGem()
    {
        // maxGemSlot is 0 when the equipment has no gem slot property. Slots from slotNum up to
        // maxGemSlot are drawn with a lock.
        uint maxGemSlot = mCurEquip.HaveGemSlotProp() ? mCurEquip.MaxGemSlotNum : 0;
        int slotNum = mCurEquip.GetSlotNum();

        //不存在孔位显示
        if (maxGemSlot == 0)
        {
            if (GemCon != null)
            {
                GemCon.gameObject.SetActive(false);
            }
            return;
        }
        else
        {
            if (GemCon != null)
            {
                GemCon.gameObject.SetActive(true);
            }
        }

        uint[] lstIvrtGems = mCurEquip.GetInlayGem();
        List<uint> lstIvrtGemTids = new List<uint>();
        // Empty sockets are kept as 0 so that list indexes line up with slot indexes.
        if (lstIvrtGems != null)
        {
            for (int i = 0;i< lstIvrtGems.Length;i++)
            {
                //有宝石
                if (lstIvrtGems[i] > 0)
                {
                    lstIvrtGemTids.Add(lstIvrtGems[i]);
                }
                else
                {
                    lstIvrtGemTids.Add(0);
                }
            }
        }

        if (GemItems != null)
        {
            UEIvtrGem gem;
            for (int i = 0; i < GemItems.Length; i++)
            {
                // Example: maxGemSlot 3 and slotNum 1 give slot 0 unlocked, slots 1 and 2 locked,
                // and every item from index 3 onward hidden.
                if (i >= maxGemSlot)
                {
                    GemItems[i].gameObject.SetActive(false);
                    continue;
                }
                else
                {
                    GemItems[i].gameObject.SetActive(true);
                    if (GemLocks != null && i< GemLocks.Length && GemLocks[i] != null)
                    {
                        if (i >= slotNum)
                        {
                            GemLocks[i].SetActive(true);
                        }
                        else
                        {
                            GemLocks[i].SetActive(false);
                        }
                    }
                    if (i < lstIvrtGemTids.Count && lstIvrtGemTids[i] > 0)
                    {
                        gem = UEDataUtil.GetIvrtInfo(lstIvrtGemTids[i]) as UEIvtrGem;
                    }
                    else
                    {
                        gem = null;
                    }

                    //1.显示宝石信息
                    if (gem != null)
                    {
                        GemItems[i].gameObject.SetActive(true);
                        GemItems[i].SetItem(gem);

                        List<AddonProp> lstProps = gem.GetAddonPropLst(); //宝石
                        if (lstProps != null && lstProps.Count > 0)
                        {
                            //添加宝石强化加成
                            if (lstProps[0].isInt)
                            {
                                // The advance bonus applies only to the gem's first property and
                                // is rounded up. Example: 50 with a 0.2 bonus gives 60, and 51
                                // gives 61.2, rounded up to 62.
                                lstProps[0].intValue = Mathf.CeilToInt(lstProps[0].intValue*(1 + mAdvanceGem));
                            }
                            else
                            {
                                lstProps[0].floatValue = Mathf.Ceil(lstProps[0].floatValue*(1 + mAdvanceGem));
                            }
                            if (GemProps != null && i < GemProps.Length && GemProps[i] != null)
                            {
                                GemProps[i].text = lstProps[0].GetPropTypeDesc();
                            }
                            if (GemPropValue != null && i < GemPropValue.Length && GemPropValue[i] != null)
                            {
                                GemPropValue[i].text = lstProps[0].GetValueToString();
                            }
                        }
                    }
                    else
                    {
                        // Empty sockets are cleared so an earlier gem's icon and text do not stay
                        // on screen.
                        GemItems[i].SetItem(null);
                        if (GemProps != null && i < GemProps.Length && GemProps[i] != null)
                        {
                            GemProps[i].text = "";
                        }
                        if (GemPropValue != null && i < GemPropValue.Length && GemPropValue[i] != null)
                        {
                            GemPropValue[i].text = "";
                        }
                    }
                }
            }
        }

        //更新底节点
        if (GemCon != null)
        {
            SetLocalPos(GemCon, -10);
        }
    }
    private void UpdateSoul()
    {
        UEIvtrEquipSoul soul = mCurEquip.GetInlayEquipSoul();
        // Without a soul the section is hidden and SetLocalPos is skipped, so LocalPos is not
        // moved.
        if (soul == null)
        {
            if (SoulCon != null)
            {
                SoulCon.gameObject.SetActive(false);
            }
            return;
        }
        else
        {
            if (SoulCon != null)
            {
                SoulCon.gameObject.SetActive(true);
            }
        }

        if (SoulItem != null)
        {
            SoulItem.SetItem(soul);
        }

        //基础栏显示强化等级
        if (SoulReinforceLv != null)
        {
            SoulReinforceLv.text = string.Format(UEGlobal.GetString("EQUIP_PROP_REINFORCE_LV"),
                soul.GetReinforceLv().ToString());
        }
        //基础属性
        if (SoulBaseProp != null && soul.BaseAddonProp != null)
        {
            SoulBaseProp.text = string.Format(UEGlobal.GetString("EQUIP_PROP_ADDON_INT"), soul.BaseAddonProp.GetPropTypeDesc(), soul.BaseAddonProp.GetValueToString());
        }

        //附加属性
        if (soul.AddonPropLst != null)
        {
            List<string> strLst = new List<string>();
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // An empty addon list shows a placeholder followed by a line break. A non-empty list
            // is joined with no trailing line break.
            if (soul.AddonPropLst.Count == 0)
            {
                sb.Append(UEGlobal.GetString("EQUIP_SOUL_ADDON_EMPTY"));
                sb.AppendLine();
            }
            else
            {
                for (int i = 0; i < soul.AddonPropLst.Count; i++)
                {
                    sb.Append(soul.AddonPropLst[i].GetDesc());
                    if (i < soul.AddonPropLst.Count - 1)
                    {
                        sb.AppendLine();
                    }
                }
            }

            // Unity's implicit bool conversion on UnityEngine.Object is false for a null or
            // destroyed label.
            if (SoulAddonProps)
            {
                SoulAddonProps.text = sb.ToString();
            }
        }

        //更新底节点
        SetLocalPos(SoulCon);
    }

    /// <summary>
    /// 设置节点位置
    /// </summary>
    /// <param name="conTrans"></param>
    /// <param name="restInterval"></param>
    private void SetLocalPos(Transform conTrans, int restInterval = 0)
    {
        // With Content or the section missing, nothing moves and LocalPos stays as it was. The top
        // is center.y plus extents.y, and the section shifts by LocalPos minus top. Example:
        // LocalPos -90 and top -70 move it down 20; an old bottom of -150 becomes -170, and
        // LocalPos becomes -180 with the default gap of 10.
        if (Content == null || conTrans == null)
        {
            return;
        }

        Bounds bound = NGUIMath.CalculateRelativeWidgetBounds(Content, conTrans);
        //模型的实际高度
        float hight = bound.center.y + bound.extents.y;
        //偏移值
        float deltaY = LocalPos - hight;
        //更新当前节点的y值
        conTrans.localPosition = new Vector3(conTrans.localPosition.x, conTrans.localPosition.y + deltaY, conTrans.localPosition.z);

        //记录当前节点的底端位置  
        if (restInterval == 0)
        {
            LocalPos = (bound.center.y - bound.extents.y) + deltaY - mInterval;
        }
        else
        {
            LocalPos = (bound.center.y - bound.extents.y) + deltaY - restInterval;
        }
    }

    protected override void Tick()
    {
        base.Tick();
        // Each time the counter fires, the content is checked. If it does not fit and the scroll
        // progress is below 0.95, the tip is shown and the counter restarts, so polling continues.
        // Otherwise the tip is hidden and the counter is paused, which stops the polling while
        // pause stays set.
        if (mCounter != null && !mCounter.pause)
        {
            if (mCounter.IncCounter((uint)(Time.deltaTime * 1000f)))
            {
                if (!ScrollView.IsFitContent() && ScrollView.GetProgress() < 0.95)
                {
                    //显示提示信息
                    if (ToBottomTip != null)
                    {
                        ToBottomTip.SetActive(true);
                    }
                    mCounter.Reset(false);
                }
                else
                {
                    if (ToBottomTip != null)
                    {
                        ToBottomTip.SetActive(false);
                    }
                    mCounter.Reset(false);
                    mCounter.pause = true;
                }
            }
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }
}
