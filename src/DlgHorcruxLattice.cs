/*
 * Drives a panel that lists horcrux entries in a horizontal scroll view and, for the selected
 * entry, draws its node lattice under two tabs: an attribute summary and a forge view for one
 * node. Picking an entry loads its lattice state and config from the lattice manager into shared
 * fields. RefreshUI then redraws the summaries and calls the wash-edge, power-up, unlock and
 * lattice refreshes, which all read the selected node ID. Forge buttons check item counts and
 * conditions locally, then send a request through UEC2SCmd. RefreshUI draws nothing until an entry
 * has been picked, because it returns while the config field is null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Derives from DlgPanel; OnPostInit and OperateCall call their base versions before doing their
/// own work.
/// </summary>
public class DlgHorcruxLattice : DlgPanel
{
    /// <summary>
    /// Editor-filled sprites for one lattice node; Nodes[i] is node ID i + 1. Each of the four edge
    /// slots has a colored sprite and a gray inactive sprite, and RefreshLatticeUI leaves at most
    /// one of each pair active.
    /// </summary>
    [Serializable]
    public class Node
    {
        public UISprite edge_0_sprite;
        public UISprite edge_0_inactive;
        public UISprite edge_1_sprite;
        public UISprite edge_1_inactive;
        public UISprite edge_2_sprite;
        public UISprite edge_2_inactive;
        public UISprite edge_3_sprite;
        public UISprite edge_3_inactive;
        /// <summary>
        /// RefreshLatticeUI shows the locked, inactive or unlocked sprite by node state, and
        /// bg_sprite in every state except inactive.
        /// </summary>
        public UISprite locked_sprite;
        public UISprite unlocked_sprite;
        public UISprite inactive_sprite;
        public UISprite bg_sprite;
        /// <summary>
        /// Selection marker, active only on the node whose ID equals the selected node ID; the
        /// attribute tab callback also hides it directly.
        /// </summary>
        public GameObject select_obj;
        /// <summary>
        /// Shows "+level" and is visible only when the node's power-up level is above zero.
        /// </summary>
        public UILabel power_up_level_label;
        /// <summary>
        /// Click target; its callback selects the node only when the config marks that node's
        /// attribute as open.
        /// </summary>
        public DlgButton response_button;
    }

    
    enum TabType // 此顺序请与Layout上的Tab顺序保持一致
    {
        Tab_Lattice_Attr = 0,
        Tab_Lattice_forge,

        /// <summary>
        /// Tab_Count sizes the tab title array in InitDisPlayDataAndPanel, so a new tab has to be
        /// added before it.
        /// </summary>
        Tab_Count
    };

    /// <summary>
    /// One cell per entry in _HorcruxUIData; selecting a cell loads that entry's lattice and
    /// redraws the panel.
    /// </summary>
    public DlgScrollView HorScrollView;

    /// <summary>
    /// Five cells, one per edge color value, each showing how many links of that color the lattice
    /// has.
    /// </summary>
    public DlgTabView LinkAttrView;
    /// <summary>
    /// One cell per node whose power-up level is zero or more, showing its attribute at that level.
    /// </summary>
    public DlgTabView BasicAttrView;
    /// <summary>
    /// A single cell showing the selected node's attribute at level 0, used while the node is still
    /// locked.
    /// </summary>
    public DlgTabView BeforeUnlockAttrView;
    /// <summary>
    /// Tab strip whose cell index matches TabType; the tab callback swaps the three panel objects
    /// below.
    /// </summary>
    public DlgTabView AttrTabView;

    /// <summary>
    /// Swapped by the tab callback: the attribute summary, the unlock view for a locked node, and
    /// the forge view for an unlocked node.
    /// </summary>
    public GameObject HorcruxAttrObj;
    public GameObject HorcruxBeforeUnlockObj;
    public GameObject HorcruxForgeObj;

    /// <summary>
    /// Each button's click callback is registered again whenever its section refreshes, and it uses
    /// the checks captured during that refresh.
    /// </summary>
    public DlgButton WashEdgeBtn;
    public DlgButton PowerUpBtn;
    public DlgButton UnlockBtn;

    /// <summary>
    /// Lock cost display; the parent of the count label is hidden while no edge lock is checked.
    /// </summary>
    public UISprite LockEdgeItemSprite;
    public UILabel LockEdgeItemNum;

    public UISprite WashEdgeItemSprite;
    public UILabel WashEdgeItemNum;


    public UISprite PowerUpItemSprite;
    public UILabel PowerUpItemNum;
    /// <summary>
    /// Success chance for the node's current level, shown as a whole percent.
    /// </summary>
    public UILabel PowerUpSuccessRatio;
    public UILabel PowerUpCurrentLevel;
    public UILabel PowerUpNextLevel;
    public UILabel PowerUpCurrentAttr;
    public UILabel PowerUpNextAttr;
    public UILabel PowerUpAttrDesc;
    

    public DlgInventoryItem UnlockItem;
    public UILabel UnlockItemNum;
    public UILabel UnlockConditionDesc;
    public UILabel UnlockConditionNum;

    
    /// <summary>
    /// Icon for the selected node's attribute, chosen by the add-on type of that attribute.
    /// </summary>
    public UISprite ForgeEdge_Attr_icon;

    /// <summary>
    /// Lock checkbox, forge edge sprite and adjacent edge sprite for edge slot 0 of the selected
    /// node; slots 1 to 3 below follow the same layout.
    /// </summary>
    public DlgCheckBox Edge_0_lock;
    public UISprite ForgeEdge_0;
    public UISprite AdjacentEdge_0;

    public DlgCheckBox Edge_1_lock;
    public UISprite ForgeEdge_1;
    public UISprite AdjacentEdge_1;

    public DlgCheckBox Edge_2_lock;
    public UISprite ForgeEdge_2;
    public UISprite AdjacentEdge_2;
    
    public DlgCheckBox Edge_3_lock;
    public UISprite ForgeEdge_3;
    public UISprite AdjacentEdge_3;

    /// <summary>
    /// Link sprites, read in step with _CurLattice._linkList by index; link ID is index + 1.
    /// </summary>
    public UISprite[] Edges;
    /// <summary>
    /// Gray versions shown in place of Edges when a link's color is gray.
    /// </summary>
    public UISprite[] InactiveEdges;
    /// <summary>
    /// Node widgets, read in step with _CurLattice._nodeList and _CurLatticeHorcConfig.attrs by
    /// index.
    /// </summary>
    public Node[] Nodes;

    /// <summary>
    /// Each hint button shows its hint object while it is held down and hides it on release.
    /// </summary>
    public DlgButton MaxSameColorHintBtn;
    public GameObject MaxSameColorHintObj;
    public DlgButton TotalPowerUpHintBtn;
    public GameObject TotalPowerUpHintObj;

    public UILabel MaxSameColorSkillDesc;
    public UILabel MaxSameColorNum;
    public UILabel TotalPowerUpSkillDesc;
    public UILabel TotalPowerUpNum;

    /// <summary>
    /// Expanded view: current count and skill description, plus the next threshold and the
    /// description one skill level higher.
    /// </summary>
    public UILabel ExpandCurrentMaxSameColorNum;
    public UILabel ExpandCurrentMaxSameColorSkillDesc;
    public UILabel ExpandNextMaxSameColorNum;
    public UILabel ExpandNextMaxSameColorSkillDesc;

    public UILabel ExpandCurrentPowerUpNum;
    public UILabel ExpandCurrentPowerUpSkillDesc;
    public UILabel ExpandNextPowerUpNum;
    public UILabel ExpandNextPowerUpSkillDesc;

    /// <summary>
    /// Toggled by RefreshPowerUpUI: AfterUpgradeMax when the node is at or above the max power-up
    /// level, BeforeUpgradeMax otherwise.
    /// </summary>
    public GameObject BeforeUpgradeMax;
    public GameObject AfterUpgradeMax;

    /// <summary>
    /// Shown, with its tween, only when every node of the current lattice is unlocked.
    /// </summary>
    public GameObject BackGroundObj;

    /// <summary>
    /// Entries backing the scroll view: either the full list returned by UIDataUtil or a new list
    /// holding only the entries of one display type; GetHorcruxName also searches it.
    /// </summary>
    private List<UIDataHorcrux> _HorcruxUIData;

    /// <summary>
    /// Template ID of the selected entry, 0 until one is picked; every forge request sends it.
    /// </summary>
    private UInt32 _CurSelectedHorcID;
    /// <summary>
    /// 1-based node ID read by all forge sections; -1 means none, as in the attribute tab.
    /// </summary>
    private int _CurSelectedLatticeNodeID;

    /// <summary>
    /// Lattice state and config of the selected entry; both are null until an entry is picked, and
    /// the refresh methods return early while the config is null.
    /// </summary>
    private UEHostHorcruxLattice.Lattice _CurLattice;
    private LATTICE_HORCRUX_CONFIG _CurLatticeHorcConfig;

    /// <summary>
    /// Loaded once in OnPostInit.
    /// </summary>
    private LATTICE_GENERAL_CONFIG _GeneralConfig;
    private LATTICE_COLOR_CONFIG _ColorConfig;

    /// <summary>
    /// Current TabType as an int; RefreshUI selects this tab again on each redraw.
    /// </summary>
    private int _curTabIndex;


    /// <summary>
    /// Last forge node ID. It survives a switch to the attribute tab, so returning to forge can
    /// restore it, and it is reset to -1 when another entry is picked.
    /// </summary>
    private int _NodeIndex = -1;
    /// <summary>
    /// Filter passed to the most recent InitDisPlayDataAndPanel call.
    /// </summary>
    private HorcruxUIType cachedDisPlayType = HorcruxUIType.All;

    public override void OnPostInit()
    {
        base.OnPostInit();

        _GeneralConfig = UEDataUtil.GetLatticeGeneralConfig();
        _ColorConfig = UEDataUtil.GetLatticeColorConfig();

        // Toggling any lock box runs RefreshWashEdgeUI again, so lock visibility, lock cost and
        // the wash button's captured checks follow the new set of locks.
        if (Edge_0_lock != null)
        {
            Edge_0_lock.SetOnCheckCallback(delegate(bool isChecked)
            {
                RefreshWashEdgeUI();
            });
        }

        if (Edge_1_lock != null)
        {
            Edge_1_lock.SetOnCheckCallback(delegate(bool isChecked)
            {
                RefreshWashEdgeUI();
            });
        }

        if (Edge_2_lock != null)
        {
            Edge_2_lock.SetOnCheckCallback(delegate(bool isChecked)
            {
                RefreshWashEdgeUI();
            });
        }

        if (Edge_3_lock != null)
        {
            Edge_3_lock.SetOnCheckCallback(delegate(bool isChecked)
            {
                RefreshWashEdgeUI();
            });
        }

        // The hint is shown only while the button is held; the activeSelf checks skip SetActive
        // when the object is already in the wanted state.
        if (MaxSameColorHintBtn != null)
        {
            MaxSameColorHintBtn.SetOnPressDownCallback(delegate()
            {
                if (MaxSameColorHintObj != null && !MaxSameColorHintObj.gameObject.activeSelf)
                {
                    MaxSameColorHintObj.gameObject.SetActive(true);
                }
            });

            MaxSameColorHintBtn.SetOnPressUpCallback(delegate()
            {
                if (MaxSameColorHintObj != null && MaxSameColorHintObj.gameObject.activeSelf)
                {
                    MaxSameColorHintObj.gameObject.SetActive(false);
                }
            });
        }

        if (TotalPowerUpHintBtn != null)
        {
            TotalPowerUpHintBtn.SetOnPressDownCallback(delegate()
            {
                if (TotalPowerUpHintObj != null && !TotalPowerUpHintObj.gameObject.activeSelf)
                {
                    TotalPowerUpHintObj.gameObject.SetActive(true);
                }
            });

            TotalPowerUpHintBtn.SetOnPressUpCallback(delegate()
            {
                if (TotalPowerUpHintObj != null && TotalPowerUpHintObj.gameObject.activeSelf)
                {
                    TotalPowerUpHintObj.gameObject.SetActive(false);
                }
            });
        }

    }


    /// <summary>
    /// Rebuilds the panel for one display type: it filters the entries, resets the selection state,
    /// sets up the scroll view, tabs and node buttons, then calls RefreshUI.
    /// </summary>
    public void InitDisPlayDataAndPanel(HorcruxUIType type = HorcruxUIType.All)
    {
        //初始化数据
        var HorcruxDatas = UIDataUtil.GetLstHorcrux();
        // Returns before any field is changed, so a null list leaves the previous selection and
        // views in place.
        if (HorcruxDatas == null)
        {
            return;
        }
        cachedDisPlayType = type;
        // All uses the returned list itself. Any other type builds a new list of the non-null
        // entries whose displayType equals the enum's int value.
        if (type == HorcruxUIType.All)
        {
            _HorcruxUIData = HorcruxDatas;
        }
        else
        {
            _HorcruxUIData = new List<UIDataHorcrux>();
            for (int i = 0; i < HorcruxDatas.Count; i++)
            {
                var data = HorcruxDatas[i];
                if (data != null && data.displayType == (int)type)
                {
                    _HorcruxUIData.Add(data);
                }
            }
        }
        // Clears every trace of the previous entry. RefreshUI draws nothing until the scroll view
        // selection below loads a new lattice and config.
        _curTabIndex = 0;
        _CurSelectedHorcID = 0;
        _CurSelectedLatticeNodeID = -1;
        _CurLatticeHorcConfig = null;
        _NodeIndex = -1;
        _CurLattice = null;

        if (HorScrollView != null && _HorcruxUIData != null)
        {
            // The first callback fills a cell from its entry; the second runs when a cell is
            // selected.
            HorScrollView.Init(_HorcruxUIData.Count, delegate(DlgGridCell cell, int index) {
                //cell切换（item框架）特定的UIdata
                DlgHorcruxLatticeCell item = cell as DlgHorcruxLatticeCell;
                if (item != null)
                {
                    item.Init(_HorcruxUIData[index]);
                }
            },
             delegate(DlgGridCell cell, int index) {
                 // On selection it stores the index on DlgHorcruxMain, so a later initialization
                 // can reopen at the same entry. It then loads the lattice and config by template
                 // ID, clears the node selection and redraws.
                 DlgHorcruxLatticeCell item = cell as DlgHorcruxLatticeCell;
                 UEHostHorcruxLattice HorcruxMan = UEGlobal.GetHostHorcruxLatticeMan();
                 if (item != null && HorcruxMan != null)
                 {
                     var uiman = UEGlobal.GetUIMan();
                     if (uiman != null)
                     {
                         DlgHorcruxMain dlg = uiman.GetDialog<DlgHorcruxMain>();
                         if (dlg != null)
                         {
                             dlg.curHorcIndex = index;
                         }
                     }
                     _CurSelectedHorcID = item.GetHorId();

                     _CurLattice = HorcruxMan.GetLatticeByHorcruxID((int)_CurSelectedHorcID);
                     _CurLatticeHorcConfig = HorcruxMan.GetLatticeHorcruxConfig((int)_CurSelectedHorcID);
                     
                     // Node IDs belong to the previous lattice, so both selection fields are
                     // cleared and the forge tab picks a node again.
                     _CurSelectedLatticeNodeID = -1;
                     _NodeIndex = -1;

                     RefreshUI();
                 }
             });

            //默认显示第一个
            if (_HorcruxUIData.Count > 0)
            {
                // Restores the index stored on DlgHorcruxMain and falls back to 0 when it is out
                // of range. For example, a stored 7 with 5 entries scrolls to entry 0. Without the
                // main dialog entry 0 is used, and without a UI manager no entry is scrolled to.
                var uiman = UEGlobal.GetUIMan();
                if (uiman != null)
                {
                    DlgHorcruxMain dlg = uiman.GetDialog<DlgHorcruxMain>();
                    if (dlg != null)
                    {
                        var index = dlg.curHorcIndex;
                        if (index < 0 || index >= _HorcruxUIData.Count)
                        {
                            index = 0;
                        }
                        HorScrollView.UpdateView(index);
                        HorScrollView.ScrollToCell(index, false);
                    }
                    else
                    {
                        HorScrollView.UpdateView(0);
                        HorScrollView.ScrollToCell(0, false);
                    }
                }
            }
        }

        // One title per tab, read from HorcruxLattice_Tab1 and HorcruxLattice_Tab2, because the
        // key uses i + 1.
        string[] tabStr = new string[(int) TabType.Tab_Count];
        //Tab_Lattice_Attr = 0 属性
        //Tab_Lattice_forge    锻造
        for (int i = 0; i < tabStr.Length; i++)
        {
            // 创建Tab显示
            tabStr[i] = UEGlobal.GetString("HorcruxLattice_Tab" + (i + 1));
        }
        if (AttrTabView != null)
        {
            // The attribute tab hides both forge panels and drops the node selection. The forge
            // tab makes sure a node is selected, then shows the unlock or forge panel for it.
            AttrTabView.Init(tabStr, delegate(DlgGridCell item, int index)
            {
                if (index == (int)TabType.Tab_Lattice_Attr)  //属性
                {
                    _curTabIndex = (int)TabType.Tab_Lattice_Attr;
                    HorcruxAttrObj.SetActive(true);
                    HorcruxBeforeUnlockObj.SetActive(false);
                    HorcruxForgeObj.SetActive(false);
                    // Node IDs are 1-based, so the selected node's marker sits at Nodes[ID - 1];
                    // it is hidden before the selection is cleared.
                    if (_CurSelectedLatticeNodeID > 0)
                    {
                        Nodes[_CurSelectedLatticeNodeID - 1].select_obj.gameObject.SetActive(false);
                    }
                    _CurSelectedLatticeNodeID = -1;
                }
                else if (index == (int)TabType.Tab_Lattice_forge)    //锻造
                {
                    _curTabIndex = (int)TabType.Tab_Lattice_forge;
                    HorcruxAttrObj.SetActive(false);
                    UEHostHorcruxLattice HorcruxMan = UEGlobal.GetHostHorcruxLatticeMan();
                    // Runs only when no node is selected. It reuses _NodeIndex if that ID is at or
                    // after the first active node, otherwise it takes the first active node.
                    // Example: first active ID 2 and _NodeIndex 5 gives 5, while _NodeIndex -1
                    // gives 2.
                    if (_CurSelectedLatticeNodeID < 0 && HorcruxMan != null&&_CurLattice!=null)
                    {
                        if (_NodeIndex > 0 && HorcruxMan.GetFirstActiveLatticeNodeID(_CurLattice) <= _NodeIndex)
                        {
                            _CurSelectedLatticeNodeID = _NodeIndex;
                        }
                        else
                        {
                            _CurSelectedLatticeNodeID = HorcruxMan.GetFirstActiveLatticeNodeID(_CurLattice);
                            _NodeIndex = _CurSelectedLatticeNodeID;
                        }
                        OnNodeSelectChange(_CurSelectedLatticeNodeID);
                    }
                    
                    // An unlocked node shows the forge panel; a locked node shows the unlock panel
                    // instead.
                    UEHostHorcruxLattice.LatticeNode CurrentNode = HorcruxMan.GetLatticeNodeByID(_CurLattice, _CurSelectedLatticeNodeID);
                    if (CurrentNode != null)
                    {
                        HorcruxForgeObj.SetActive(HorcruxMan.IsLatticeNodeUnlocked(CurrentNode));
                        HorcruxBeforeUnlockObj.SetActive(!HorcruxMan.IsLatticeNodeUnlocked(CurrentNode));
                    }
                }
            });
            AttrTabView.NotSelectIfIndexSame = false;
            AttrTabView.UpdateView(0);
        }

        // Each iteration declares its own node_id, so each button's closure keeps its own ID (i +
        // 1) and not the value the loop ends with.
        for (int i = 0; i < Nodes.Length; ++i)
        {
            if (Nodes[i] != null)
            {
                int node_id = i + 1;
                Nodes[i].response_button.SetOnClickCallback(delegate()
                    {
                        if (_CurLatticeHorcConfig.attrs[node_id-1].attr_isOpen) //解锁过的才能选
                        {
                            OnNodeSelectChange(node_id);
                        }
                        
                    }
                );
            }
        }
        // Returns at once unless the scroll view setup above already loaded an entry's config.
        RefreshUI();
    }


    //刷新界面用
    public void RefreshUI()
    {
        
        // Redraws everything for the selected entry. The tab block settles the selected node ID
        // first, because the section refreshes at the end all read it.
        var HorcruxMan = UEGlobal.GetHostHorcruxLatticeMan();
        if (HorcruxMan == null)
        {
            return;
        }

        if (_CurLatticeHorcConfig == null)
        {
            return;
        }
        // The background is active only when all nodes are unlocked, and its tween plays on each
        // redraw while it stays active.
        if (BackGroundObj != null && _CurLattice !=null)
        {
            BackGroundObj.SetActive(HorcruxMan.AllNodesUnlock(_CurLattice));
            if (BackGroundObj.activeSelf) 
            {
                UEUITools.PlayTween(BackGroundObj, 5, true, false);
            }
        }

        if (AttrTabView != null)
        {
            // In the attribute tab no node is selected. In the forge tab a missing selection falls
            // back to the first active node, and the result is remembered in _NodeIndex.
            if (_curTabIndex == (int)TabType.Tab_Lattice_Attr)
            {
                AttrTabView.SelectCell((int)TabType.Tab_Lattice_Attr, true);
                _CurSelectedLatticeNodeID = -1;
            }
            else if (_curTabIndex == (int)TabType.Tab_Lattice_forge)
            {
                AttrTabView.SelectCell((int)TabType.Tab_Lattice_forge, true);
                if (_CurSelectedLatticeNodeID < 0)
                {
                    _CurSelectedLatticeNodeID = HorcruxMan.GetFirstActiveLatticeNodeID(_CurLattice);
                }
                _NodeIndex = _CurSelectedLatticeNodeID;
            }
        }
        if (MaxSameColorNum != null && MaxSameColorSkillDesc != null && _CurLatticeHorcConfig != null)
        {
            // The longest same-color link count is mapped to a skill level through the config
            // thresholds, and the skill's description at that level is shown.
            int MaxSameColorNumInt = HorcruxMan.GetMaxSameColorLinkNum(_CurLattice);
            MaxSameColorNum.text = MaxSameColorNumInt.ToString();

            int MaxSameColorLevel = GetSameColorNumLevel(MaxSameColorNumInt, _CurLatticeHorcConfig);

            string Maxskilllevel;
            string desc;
            string precondition;
            string conditiondesc;
            string conditionlevel;
            string conditionname;
            bool hasDifferentValueAtLastLevel;
            string other;
            UESkill.GetDesc(_CurLatticeHorcConfig.max_same_color_link_skill_id, MaxSameColorLevel, out Maxskilllevel, out desc, out precondition, out conditiondesc, out conditionlevel, out conditionname, out hasDifferentValueAtLastLevel, out other);
            MaxSameColorSkillDesc.text = desc;
        }

        if (TotalPowerUpNum != null && TotalPowerUpSkillDesc != null && _CurLatticeHorcConfig != null)
        {
            // The total power-up level from the manager is mapped to a skill level the same way,
            // using the power_up_level thresholds.
            int TotalPowerUpNumInt = HorcruxMan.GetTotalPowerUpLevel(_CurLattice);
            TotalPowerUpNum.text = TotalPowerUpNumInt.ToString();

            int TotalPowerUpLevel = GetTotalPowerUpLevel(TotalPowerUpNumInt, _CurLatticeHorcConfig);

            string Maxskilllevel;
            string desc;
            string precondition;
            string conditiondesc;
            string conditionlevel;
            string conditionname;
            bool hasDifferentValueAtLastLevel;
            string other;
            UESkill.GetDesc(_CurLatticeHorcConfig.power_up_skill_id, TotalPowerUpLevel, out Maxskilllevel, out desc, out precondition, out conditiondesc, out conditionlevel, out conditionname, out hasDifferentValueAtLastLevel, out other);
            TotalPowerUpSkillDesc.text = desc;
        }

        if (ExpandCurrentMaxSameColorNum != null && ExpandCurrentMaxSameColorSkillDesc != null && 
            ExpandNextMaxSameColorNum != null && ExpandNextMaxSameColorSkillDesc != null && _CurLatticeHorcConfig != null)
        {
            //CurrentNum and SkillDesc
            int curCurrentMaxSameColorNumInt = HorcruxMan.GetMaxSameColorLinkNum(_CurLattice);
            // The next threshold is max_same_color_link_level[level]. Example with thresholds [3,
            // 5, 8] and count 5: level 2, next threshold 8. With count 9 the level is 3, equal to
            // the array length, so the next-number field is left empty.
            int CurrentMaxSameColorLevel = GetSameColorNumLevel(curCurrentMaxSameColorNumInt, _CurLatticeHorcConfig);
            ExpandCurrentMaxSameColorNum.text = curCurrentMaxSameColorNumInt.ToString();

            string Maxskilllevel;
            string desc;
            string precondition;
            string conditiondesc;
            string conditionlevel;
            string conditionname;
            bool hasDifferentValueAtLastLevel;
            string other;
            UESkill.GetDesc(_CurLatticeHorcConfig.max_same_color_link_skill_id, CurrentMaxSameColorLevel, out Maxskilllevel, out desc, out precondition, out conditiondesc, out conditionlevel, out conditionname, out hasDifferentValueAtLastLevel, out other);
            ExpandCurrentMaxSameColorSkillDesc.text = desc;

            //NextNum and SkillDesc
            if (_CurLatticeHorcConfig.max_same_color_link_level.Length <= CurrentMaxSameColorLevel)
            {
                ExpandNextMaxSameColorNum.text=string.Empty;
            }
            else
            {
                ExpandNextMaxSameColorNum.text = _CurLatticeHorcConfig.max_same_color_link_level[CurrentMaxSameColorLevel].ToString();
            }
            

            // The next description is asked for at level + 1 even at the top level; only the
            // number field is blanked there.
            UESkill.GetDesc(_CurLatticeHorcConfig.max_same_color_link_skill_id, CurrentMaxSameColorLevel + 1, out Maxskilllevel, out desc, out precondition, out conditiondesc, out conditionlevel, out conditionname, out hasDifferentValueAtLastLevel, out other);
            ExpandNextMaxSameColorSkillDesc.text = desc;
        }

        if (ExpandCurrentPowerUpNum != null && ExpandCurrentPowerUpSkillDesc != null &&
            ExpandNextPowerUpNum != null && ExpandNextPowerUpSkillDesc != null && _CurLatticeHorcConfig != null)
        {
            //CurrentNum and SkillDesc
            int CurCurrentPowerUpNumInt = HorcruxMan.GetTotalPowerUpLevel(_CurLattice);
            // Same rule as above, with power_up_level as the thresholds and power_up_skill_id as
            // the skill.
            int CurrentPowerUpLevel = GetTotalPowerUpLevel(CurCurrentPowerUpNumInt, _CurLatticeHorcConfig);
            ExpandCurrentPowerUpNum.text = CurCurrentPowerUpNumInt.ToString();

            string Maxskilllevel;
            string desc;
            string precondition;
            string conditiondesc;
            string conditionlevel;
            string conditionname;
            bool hasDifferentValueAtLastLevel;
            string other;
            UESkill.GetDesc(_CurLatticeHorcConfig.power_up_skill_id, CurrentPowerUpLevel, out Maxskilllevel, out desc, out precondition, out conditiondesc, out conditionlevel, out conditionname, out hasDifferentValueAtLastLevel, out other);
            ExpandCurrentPowerUpSkillDesc.text = desc;

            //NextNum and SkillDesc
            if (CurrentPowerUpLevel >= _CurLatticeHorcConfig.power_up_level.Length)
            {
                ExpandNextPowerUpNum.text = string.Empty;
            }
            else
            {
                ExpandNextPowerUpNum.text = _CurLatticeHorcConfig.power_up_level[CurrentPowerUpLevel].ToString();
            }
            
            UESkill.GetDesc(_CurLatticeHorcConfig.power_up_skill_id, CurrentPowerUpLevel + 1, out Maxskilllevel, out desc, out precondition, out conditiondesc, out conditionlevel, out conditionname, out hasDifferentValueAtLastLevel, out other);
            ExpandNextPowerUpSkillDesc.text = desc;
        }

        if (LinkAttrView != null)
        {
            // The cell index is cast to EdgeColor, so cell i shows the link count for color value
            // i.
            LinkAttrView.Init(
                5, 
                    delegate(DlgGridCell cell, int index)
                    {
                        DlgHorcruxLatticeLinkAttrCell item = cell as DlgHorcruxLatticeLinkAttrCell;
                        var manager = UEGlobal.GetHostHorcruxLatticeMan();
                        if (manager != null
                            && item != null)
                        {
                            item.set_info(index, manager.GetLinkNumByColor(_CurLattice, (UEHostHorcruxLattice.EdgeColor)(index)), _CurLatticeHorcConfig);
                        }
                        
                    }, null
                );
            LinkAttrView.UpdateView(0);
        }

        if (BasicAttrView != null)
        {
            // Collects (attribute ID, power-up level) pairs for node IDs 1 to 8, skipping missing
            // nodes and negative levels; the cell callback reads this list by cell index.
            List<KeyValuePair<int, int>> propList = new List<KeyValuePair<int, int>>();
            for (int i = 0; i < 8; i++)
            {
                UEHostHorcruxLattice.LatticeNode tempNode = HorcruxMan.GetLatticeNodeByID(_CurLattice, i+1);
                if (tempNode != null && tempNode.PowerUpLevel >= 0)
                {
                    propList.Add(new KeyValuePair<int, int>(tempNode.PowerUpAttrID, tempNode.PowerUpLevel));
                }
            }
            BasicAttrView.Init(
                propList.Count,
                    delegate(DlgGridCell cell, int index)
                    {
                        DlgHorcruxLatticeBasicAttrCell item = cell as DlgHorcruxLatticeBasicAttrCell;
                        if (item != null)
                        {
                            item.set_info(propList[index].Key, propList[index].Value, _CurLatticeHorcConfig);
                        }
                        
                    }, null
                );
            BasicAttrView.UpdateView(0);
        }

        // The section refreshes run last, after the selected node ID has been settled above.
        RefreshWashEdgeUI();
        RefreshPowerUpUI();
        RefreshUnlockUI();
        RefreshLatticeUI();
        
    }

    /// <summary>
    /// Selects a forge node. It clears all four lock boxes so locks from one node don't carry over
    /// to another, stores the ID in both selection fields, selects the forge tab and redraws the
    /// forge sections and the lattice.
    /// </summary>
    private void OnNodeSelectChange(int node_id)
    {
        Edge_0_lock.SetChecked(false, false);
        Edge_1_lock.SetChecked(false, false);
        Edge_2_lock.SetChecked(false, false);
        Edge_3_lock.SetChecked(false, false);
        // The ID is stored before SelectCell. If selecting the tab runs the forge callback, that
        // callback then sees a selection and keeps it.
        _CurSelectedLatticeNodeID = node_id;
        _NodeIndex = _CurSelectedLatticeNodeID;
        AttrTabView.SelectCell((int)TabType.Tab_Lattice_forge, true);
        RefreshWashEdgeUI();
        RefreshPowerUpUI();
        RefreshUnlockUI();
        RefreshLatticeUI();
    }

    /// <summary>
    /// Redraws the wash-edge section for the selected node and registers the wash button. It
    /// returns early if the manager, config or selected node is missing, or if any of the eight
    /// edge sprites is unassigned.
    /// </summary>
    private void RefreshWashEdgeUI()
    {
        var latticeMan = UEGlobal.GetHostHorcruxLatticeMan();
        if (latticeMan == null)
        {
            return;
        }
        
        if (_CurLatticeHorcConfig == null)
        {
            return;
        }

        UEHostHorcruxLattice.LatticeNode CurrentNode = latticeMan.GetLatticeNodeByID(_CurLattice,_CurSelectedLatticeNodeID);
        if (CurrentNode == null)
        {
            return;
        }

        if (ForgeEdge_0 == null || ForgeEdge_1 == null || ForgeEdge_2 == null || ForgeEdge_3 == null)
        {
            return;
        }

        if (AdjacentEdge_0 == null || AdjacentEdge_1 == null || AdjacentEdge_2 == null || AdjacentEdge_3 == null)
        {
            return;
        }

        // Each slot's forge sprite and adjacent sprite are shown only when that edge is shown.
        ForgeEdge_0.gameObject.SetActive(CurrentNode.edge[0].shown);
        AdjacentEdge_0.gameObject.SetActive(CurrentNode.edge[0].shown);

        ForgeEdge_1.gameObject.SetActive(CurrentNode.edge[1].shown);
        AdjacentEdge_1.gameObject.SetActive(CurrentNode.edge[1].shown);

        ForgeEdge_2.gameObject.SetActive(CurrentNode.edge[2].shown);
        AdjacentEdge_2.gameObject.SetActive(CurrentNode.edge[2].shown);

        ForgeEdge_3.gameObject.SetActive(CurrentNode.edge[3].shown);
        AdjacentEdge_3.gameObject.SetActive(CurrentNode.edge[3].shown);

        // Convert.ToInt32 turns each bool into 0 or 1, so these sums count the shown edges and the
        // checked locks.
        int shownEdgeNum = Convert.ToInt32(CurrentNode.edge[0].shown)
            + Convert.ToInt32(CurrentNode.edge[1].shown)
            + Convert.ToInt32(CurrentNode.edge[2].shown)
            + Convert.ToInt32(CurrentNode.edge[3].shown);

        int checkedEdgeNum = Convert.ToInt32(Edge_0_lock.IsChecked())
            + Convert.ToInt32(Edge_1_lock.IsChecked())
            + Convert.ToInt32(Edge_2_lock.IsChecked())
            + Convert.ToInt32(Edge_3_lock.IsChecked());

        // Lock boxes stay offered only while more than two shown edges remain unlocked. Example:
        // four shown and two locked leaves 2, so only the two checked boxes stay visible. With one
        // locked, 3 remain and every shown slot keeps its box.
        int availableEdgeNum = shownEdgeNum - checkedEdgeNum;

        if (availableEdgeNum <= 2)
        {
            Edge_0_lock.gameObject.SetActive(Edge_0_lock.IsChecked() && CurrentNode.edge[0].shown);
            Edge_1_lock.gameObject.SetActive(Edge_1_lock.IsChecked() && CurrentNode.edge[1].shown);
            Edge_2_lock.gameObject.SetActive(Edge_2_lock.IsChecked() && CurrentNode.edge[2].shown);
            Edge_3_lock.gameObject.SetActive(Edge_3_lock.IsChecked() && CurrentNode.edge[3].shown);
        }
        else
        {
            Edge_0_lock.gameObject.SetActive(CurrentNode.edge[0].shown);
            Edge_1_lock.gameObject.SetActive(CurrentNode.edge[1].shown);
            Edge_2_lock.gameObject.SetActive(CurrentNode.edge[2].shown);
            Edge_3_lock.gameObject.SetActive(CurrentNode.edge[3].shown);
        }

        // Slot colors come from the node's own edges. An adjacent sprite takes the color of the
        // edge named by associate_edge_id and keeps its previous color when that lookup returns
        // null.
        ForgeEdge_0.color = latticeMan.GetColorByEnum(CurrentNode.edge[0].color);
        ForgeEdge_1.color = latticeMan.GetColorByEnum(CurrentNode.edge[1].color);
        ForgeEdge_2.color = latticeMan.GetColorByEnum(CurrentNode.edge[2].color);
        ForgeEdge_3.color = latticeMan.GetColorByEnum(CurrentNode.edge[3].color);

        UEHostHorcruxLattice.NodeEdge adjacentEdge_0 = latticeMan.GetNodeEdgeByID(_CurLattice, CurrentNode.edge[0].associate_edge_id);
        if (adjacentEdge_0 != null)
        {
            AdjacentEdge_0.color = latticeMan.GetColorByEnum(adjacentEdge_0.color);
        }
        UEHostHorcruxLattice.NodeEdge adjacentEdge_1 = latticeMan.GetNodeEdgeByID(_CurLattice, CurrentNode.edge[1].associate_edge_id);
        if (adjacentEdge_1 != null)
        {
            AdjacentEdge_1.color = latticeMan.GetColorByEnum(adjacentEdge_1.color);
        }
        UEHostHorcruxLattice.NodeEdge adjacentEdge_2 = latticeMan.GetNodeEdgeByID(_CurLattice, CurrentNode.edge[2].associate_edge_id);
        if (adjacentEdge_2 != null)
        {
            AdjacentEdge_2.color = latticeMan.GetColorByEnum(adjacentEdge_2.color);
        }
        UEHostHorcruxLattice.NodeEdge adjacentEdge_3 = latticeMan.GetNodeEdgeByID(_CurLattice, CurrentNode.edge[3].associate_edge_id);
        if (adjacentEdge_3 != null)
        {
            AdjacentEdge_3.color = latticeMan.GetColorByEnum(adjacentEdge_3.color);
        }



        // The wash button closure captures these flags, so they hold the item counts from this
        // refresh and not from the moment of the click.
        bool itemMeet = true;
        bool lockMeet = true;

        if (LockEdgeItemNum != null)
        {
            var item_num = UEGlobal.GetHostPackSet().GetItemNum((uint)_CurLatticeHorcConfig.lock_edge_item_id, true);
            // Cost by number of checked locks: two or more uses the two-edge cost, one uses the
            // one-edge cost, and none costs 0.
            var cost_num = checkedEdgeNum >= 2 ? _CurLatticeHorcConfig.lock_two_edge_cost_num :
                              checkedEdgeNum == 1 ? _CurLatticeHorcConfig.lock_one_edge_cost_num : 0;
            LockEdgeItemNum.text = item_num + "/" + cost_num;
            LockEdgeItemNum.color =item_num < cost_num? Color.red: Color.green;
            // The cost display's parent is shown only while a cost applies; the tween plays only
            // on the refresh where it changes from hidden to shown.
            bool firstDisPlay = false;
            if ((LockEdgeItemNum.gameObject.transform.parent.gameObject.activeSelf == false) &&( cost_num > 0))
            {
                firstDisPlay = true;
            }
            LockEdgeItemNum.gameObject.transform.parent.gameObject.SetActive(cost_num > 0);
            if (firstDisPlay)
            {
                UEUITools.PlayTween(LockEdgeItemNum.gameObject.transform.parent.gameObject, 10, true, false);
            }
            if (item_num < cost_num)
            {
                lockMeet = false;
            }
        }

        if (WashEdgeItemNum != null)
        {
            // The wash cost is fixed and does not depend on the locks; a shortage clears itemMeet.
            var item_num = UEGlobal.GetHostPackSet().GetItemNum((uint)_CurLatticeHorcConfig.wash_edge_item_id, true);
            var cost_num = _CurLatticeHorcConfig.wash_edge_cost_num;

            WashEdgeItemNum.text = item_num + "/" + cost_num;
            WashEdgeItemNum.color = item_num < cost_num ? Color.red : Color.green;
            if (item_num < cost_num)
            {
                itemMeet = false;
            }
        }


        if (LockEdgeItemSprite != null)
        {
            var ItemInfo = UEDataUtil.GetIvrtInfo((uint)_CurLatticeHorcConfig.lock_edge_item_id);
            if (ItemInfo != null)
            {
                UEUITools.SetSpriteName(LockEdgeItemSprite, ItemInfo.GetIconName(), UEUITools.SpriteSetType.None);
            }

            // If the icon carries a DlgButton, clicking it shows the item hover; the item ID is
            // copied into a local before the closure captures it.
            if (LockEdgeItemSprite.gameObject.GetComponent<DlgButton>() != null)
            {
                var ItemId = (UInt32)_CurLatticeHorcConfig.lock_edge_item_id;
                LockEdgeItemSprite.gameObject.GetComponent<DlgButton>().SetOnClickCallback(delegate()
                {
                    UIUtility.ShowIvtrItemHover(ItemId, DlgEquipHover.From.Other);
                });
            }
        }

        if (ForgeEdge_Attr_icon != null)
        {
            // attrs is indexed by selected ID - 1, so this relies on the selected ID being 1-based
            // and set.
            var attr_id = _CurLatticeHorcConfig.attrs[_CurSelectedLatticeNodeID - 1].attr_id;
            var addon = UEDataUtil.GetPropertyConfigByAddOnID((UInt32)attr_id);
            if (addon != null)
            {
                string sName = latticeMan.GetSpriteName(addon.addon_type);
                UEUITools.SetSpriteName(ForgeEdge_Attr_icon, sName, UEUITools.SpriteSetType.None);
            }
        }

        if (WashEdgeItemSprite != null)
        {
            var ItemInfo = UEDataUtil.GetIvrtInfo((uint)_CurLatticeHorcConfig.wash_edge_item_id);
            if (ItemInfo != null)
            {
                UEUITools.SetSpriteName(WashEdgeItemSprite, ItemInfo.GetIconName(), UEUITools.SpriteSetType.None);
            }

            if (WashEdgeItemSprite.gameObject.GetComponent<DlgButton>() != null)
            {
                var ItemId = (UInt32)_CurLatticeHorcConfig.wash_edge_item_id;
                WashEdgeItemSprite.gameObject.GetComponent<DlgButton>().SetOnClickCallback(delegate()
                {
                    UIUtility.ShowIvtrItemHover(ItemId, DlgEquipHover.From.Other);
                });
            }
        }

        
        
        if (WashEdgeBtn != null)
        {
            // With both checks met, a click sends the locked slots' edge IDs and colors; unused
            // slots send -1 for both.
            WashEdgeBtn.SetOnClickCallback(delegate()
            {
                if (itemMeet && lockMeet)
                {
                    // GetLockedEdge pads to at least two entries, so indices 0 and 1 exist here;
                    // when more than two are checked, only the first two are sent.
                    List<int> lockedEdge = GetLockedEdge();
                    int locked_edge_0_color = -1;
                    int locked_edge_1_color = -1;
                    int locked_edge_0_id = -1;
                    int locked_edge_1_id = -1;
                    UEHostHorcruxLattice.NodeEdge CurrentNodeEdge = latticeMan.GetNodeEdgeByID(_CurLattice,_CurSelectedLatticeNodeID);
                    if (CurrentNodeEdge == null)
                    {
                        return;
                    }
                    if (lockedEdge[0] >= 0)
                    {
                        // Each node owns four consecutive edge IDs. Example: id 3 and slot 2 give
                        // (3 - 1) * 4 + 2 + 1 = 11.
                        locked_edge_0_id = (CurrentNodeEdge.id-1) * 4 + lockedEdge[0] + 1;
                        UEHostHorcruxLattice.NodeEdge edge_0 = latticeMan.GetNodeEdgeByID(_CurLattice, locked_edge_0_id);
                        locked_edge_0_color = (int)edge_0.color;
                    }

                    if (lockedEdge[1] >= 0)
                    {
                        locked_edge_1_id = (CurrentNodeEdge.id-1) * 4 + lockedEdge[1] + 1;
                        UEHostHorcruxLattice.NodeEdge edge_1 = latticeMan.GetNodeEdgeByID(_CurLattice, locked_edge_1_id);
                        locked_edge_1_color = (int)edge_1.color;
                    }

                    UEC2SCmd.HorcruxLatticeWashEdge((int)_CurSelectedHorcID, CurrentNode.id, 
                        locked_edge_0_id, locked_edge_0_color,
                        locked_edge_1_id, locked_edge_1_color);
                }
                else
                {
                    // A lock cost shortage is reported before a wash cost shortage, and only one
                    // message is shown.
                    if (!lockMeet)
                    {
                        UEGlobal.ShowNotify(UEGlobal.GetString("HORCRUX_LATTICE_LOCK_ITEM_NOT_MEET"), DlgTipMan.MessageType.ERROR, false);
                    }
                    else if (!itemMeet)
                    {
                        UEGlobal.ShowNotify(UEGlobal.GetString("HORCRUX_LATTICE_WASHEDGE_ITEM_NOT_MEET"), DlgTipMan.MessageType.ERROR, false);
                    }
                }

            });
        }   
    }

    

    /// <summary>
    /// Redraws the power-up section for the selected node and registers the power-up button; it
    /// returns early if the manager, selected node or config is missing.
    /// </summary>
    private void RefreshPowerUpUI()
    {
        var latticeMan = UEGlobal.GetHostHorcruxLatticeMan();
        if (latticeMan == null)
        {
            return;
        }
        UEHostHorcruxLattice.LatticeNode CurrentNode = latticeMan.GetLatticeNodeByID(_CurLattice, _CurSelectedLatticeNodeID);
        if (CurrentNode == null)
        {
            return;
        }
        if (_CurLatticeHorcConfig == null)
        {
            return;
        }

        if (PowerUpAttrDesc != null)
        {
            PowerUpAttrDesc.text = latticeMan.GetPropNameFromAddOnPackage(CurrentNode.PowerUpAttrID);
        }


        // Levels at or above the manager's max for this config switch the section to its max-level
        // layout.
        int currentLevel = CurrentNode.PowerUpLevel;
        if (currentLevel >= latticeMan.GetMaxPowerUpLevel(_CurLatticeHorcConfig))
        {
            AfterUpgradeMax.SetActive(true);
            BeforeUpgradeMax.SetActive(false);
        }
        else
        {
            AfterUpgradeMax.SetActive(false);
            BeforeUpgradeMax.SetActive(true);
        }

        // Current and next values are read from the config at level and level + 1; they are filled
        // only when the attribute's add-on config exists.
        if (PowerUpCurrentAttr != null && PowerUpNextAttr != null && PowerUpCurrentLevel!=null && PowerUpNextLevel != null)
        {
            var addon = UEDataUtil.GetPropertyConfigByAddOnID((UInt32)CurrentNode.PowerUpAttrID);
            if (addon != null)
            {
                PowerUpCurrentAttr.text = latticeMan.GetSkillValueFromAddOnConf(_CurLatticeHorcConfig, CurrentNode.PowerUpAttrID, currentLevel);
                PowerUpCurrentLevel.text = currentLevel.ToString();
                PowerUpNextAttr.text = latticeMan.GetSkillValueFromAddOnConf(_CurLatticeHorcConfig, CurrentNode.PowerUpAttrID, currentLevel + 1);
                PowerUpNextLevel.text = (currentLevel + 1).ToString();
            }
        }

        bool itemMeet = true;
        if (PowerUpSuccessRatio != null && PowerUpItemNum != null)
        {
            // The per-level arrays are indexed by the current level. A level outside
            // power_up_success_rate returns from the method before the item icon and button are
            // updated.
            if (currentLevel < 0 || currentLevel >= _CurLatticeHorcConfig.power_up_success_rate.Length)
            {
                return;
            }
            // The rate is a fraction scaled to a percent and truncated to an int, so 0.5 becomes
            // 50.
            int ratio = (int)(_CurLatticeHorcConfig.power_up_success_rate[currentLevel] * 100);
            PowerUpSuccessRatio.text = String.Format(UEGlobal.GetString("HORCRUX_LATTICE_UPGRADE_RATIO"), ratio);

            // When power_up_item_num is shorter than the rate array and the level is past its end,
            // the count is not shown and itemMeet stays true.
            if (currentLevel < _CurLatticeHorcConfig.power_up_item_num.Length)
            {
                var cost_num = _CurLatticeHorcConfig.power_up_item_num[currentLevel];
                
                // The item ID is read at the same level index, so power_up_item_id needs at least
                // as many entries as power_up_item_num.
                var item_num = UEGlobal.GetHostPackSet().GetItemNum((uint)_CurLatticeHorcConfig.power_up_item_id[currentLevel], true);
                
                PowerUpItemNum.text = item_num + "/" + cost_num;
                PowerUpItemNum.color = item_num < cost_num ? Color.red : Color.green;
                if (item_num < cost_num)
                {
                    itemMeet = false;
                }
            }
        }

        if (PowerUpItemSprite != null)
        {
            // Same range check as above, so the item ID is read only for a level that lies within
            // the rate array.
            if (currentLevel < 0 || currentLevel >= _CurLatticeHorcConfig.power_up_success_rate.Length)
            {
                return;
            }
            var ItemInfo = UEDataUtil.GetIvrtInfo((uint)_CurLatticeHorcConfig.power_up_item_id[currentLevel]);
            if (ItemInfo != null)
            {
                UEUITools.SetSpriteName(PowerUpItemSprite, ItemInfo.GetIconName(), UEUITools.SpriteSetType.None);
            }

            if (PowerUpItemSprite.gameObject.GetComponent<DlgButton>() != null)
            {

                var ItemId = (UInt32)_CurLatticeHorcConfig.power_up_item_id[currentLevel];
                PowerUpItemSprite.gameObject.GetComponent<DlgButton>().SetOnClickCallback(delegate()
                {
                    UIUtility.ShowIvtrItemHover(ItemId, DlgEquipHover.From.Other);
                });
            }
        }

        // Only the item count is checked here; the request carries the entry ID and the node ID.
        if (PowerUpBtn != null)
        {
            PowerUpBtn.SetOnClickCallback(delegate()
            {
                if (!itemMeet)
                {
                    UEGlobal.ShowNotify(UEGlobal.GetString("HORCRUX_LATTICE_UPGRADE_ITEM_NOT_MEET"), DlgTipMan.MessageType.ERROR, false);
                }
                else
                {
                    UEC2SCmd.HorcruxLatticeUpgradeNode((int)_CurSelectedHorcID, CurrentNode.id);
                }

            });
        }   
    }

    /// <summary>
    /// Redraws the unlock section for the selected node: the stage condition, the unlock item, the
    /// unlock button and a preview of the node's attribute.
    /// </summary>
    private void RefreshUnlockUI()
    {
        var latticeMan = UEGlobal.GetHostHorcruxLatticeMan();
        if (latticeMan == null)
        {
            return;
        }
        UEHostHorcruxLattice.LatticeNode CurrentNode = latticeMan.GetLatticeNodeByID(_CurLattice, _CurSelectedLatticeNodeID);
        if (CurrentNode == null)
        {
            return;
        }
        if (_CurLatticeHorcConfig == null)
        {
            return;
        }
        bool levelMeet = true;
        bool itemMeet = true;
        if (UnlockConditionNum != null && UnlockConditionDesc != null)
        {
            // The condition comes from attrs[selected ID - 1]: another horcrux ID and its required
            // stage. The name is looked up in _HorcruxUIData and is empty when that horcrux is not
            // listed.
            int horcID = _CurLatticeHorcConfig.attrs[_CurSelectedLatticeNodeID - 1].unlock_horcrux_id;
            int horcLevel = _CurLatticeHorcConfig.attrs[_CurSelectedLatticeNodeID - 1].unlock_horcrux_level;

            string descsource = UEGlobal.GetString("HORCRUX_LATTICE_UNLOCK_CONDITION");

            UnlockConditionDesc.text = String.Format(descsource, GetHorcruxName(horcID), horcLevel);

            // Met when that horcrux's stage is at least the required level, shown as 1/1.
            // Otherwise it shows 0/1 in red and clears levelMeet.
            UnlockConditionNum.text = latticeMan.GetHorcruxStage(horcID) < horcLevel ? "0/1" : "1/1";
            UnlockConditionNum.color = latticeMan.GetHorcruxStage(horcID) < horcLevel ? Color.red : Color.green;
            if (latticeMan.GetHorcruxStage(horcID) < horcLevel)
            {
                levelMeet = false;
            }
        }

        if (UnlockItemNum != null)
        {
            // The label shows only the required count; its color compares it with the count held.
            int unNum = _CurLatticeHorcConfig.attrs[_CurSelectedLatticeNodeID - 1].unlock_item_num;
            int itemNum = UEGlobal.GetHostPackSet().GetItemNum((uint)_CurLatticeHorcConfig.attrs[_CurSelectedLatticeNodeID - 1].unlock_item_id, true);
            UnlockItemNum.text = unNum.ToString();
            UnlockItemNum.color = itemNum < unNum ? Color.red : Color.green;
            if (itemNum < unNum)
            {
                itemMeet = false;
            }
        }


        if (UnlockItem != null)
        {
            UnlockItem.SetItem((uint)_CurLatticeHorcConfig.attrs[_CurSelectedLatticeNodeID - 1].unlock_item_id);

            if (UnlockItem.gameObject.GetComponent<DlgButton>() != null)
            {
                var ItemId = (UInt32)_CurLatticeHorcConfig.attrs[_CurSelectedLatticeNodeID - 1].unlock_item_id;
                UnlockItem.gameObject.GetComponent<DlgButton>().SetOnClickCallback(delegate()
                {
                    UIUtility.ShowIvtrItemHover(ItemId, DlgEquipHover.From.Other);
                });
            }
        }

        if (UnlockBtn != null)
        {
            UnlockBtn.SetOnClickCallback(delegate()
            {
                // A stage shortage is reported before an item shortage.
                if (levelMeet && itemMeet)
                {
                    UEC2SCmd.HorcruxLatticeUnlockNode((int)_CurSelectedHorcID, CurrentNode.id);
                }
                else
                {
                    if (!levelMeet)
                    {
                        UEGlobal.ShowNotify(UEGlobal.GetString("HORCRUX_LATTICE_UNLOCK_LEVEL_NOT_MEET"), DlgTipMan.MessageType.ERROR, false);
                    }
                    else if (!itemMeet)
                    {
                        UEGlobal.ShowNotify(UEGlobal.GetString("HORCRUX_LATTICE_UNLOCK_ITEM_NOT_MEET"), DlgTipMan.MessageType.ERROR, false);
                    }
                }

            });
        }

        if (BeforeUnlockAttrView != null)
        {
            // One cell showing the node's power-up attribute at level 0.
            BeforeUnlockAttrView.Init(
                1,
                    delegate(DlgGridCell cell, int index)
                    {
                        DlgHorcruxLatticeBasicAttrCell item = cell as DlgHorcruxLatticeBasicAttrCell;
                        // Skips when no node is selected (IDs start at 1) or when the cell is of
                        // another type.
                        if (_CurSelectedLatticeNodeID <= 0 || item == null)
                            return;
                        var manager = UEGlobal.GetHostHorcruxLatticeMan();
                        if (manager != null)
                        {
                            UEHostHorcruxLattice.LatticeNode tempNode = manager.GetLatticeNodeByID(_CurLattice, _CurSelectedLatticeNodeID);
                            if (tempNode == null)
                            {
                                return;
                            }
                            item.set_info(tempNode.PowerUpAttrID, 0, _CurLatticeHorcConfig);
                        }
                    }, null
                );
            BeforeUnlockAttrView.UpdateView(0);
        }
    }

    /// <summary>
    /// Redraws all links and nodes from _CurLattice; it needs the lattice but not a selected node.
    /// </summary>
    private void RefreshLatticeUI()
    {
        var latticeMan = UEGlobal.GetHostHorcruxLatticeMan();
        if (latticeMan == null)
        {
            return;
        }

        if (_CurLattice == null)
        {
            return;
        }

        for (int i = 0; i < Edges.Length; i++)
        {
            // A hidden link shows neither sprite. A gray link shows its gray version. Any other
            // link shows the colored sprite and plays the link tween with ID i + 1.
            if (_CurLattice._linkList[i].isHidden)
            {
                InactiveEdges[i].gameObject.SetActive(false);
                Edges[i].gameObject.SetActive(false);
            }
            else
            {
                Edges[i].color = latticeMan.GetColorByEnum(_CurLattice._linkList[i].color);
                if (_CurLattice._linkList[i].color == UEHostHorcruxLattice.EdgeColor.Gray)
                {
                    InactiveEdges[i].gameObject.SetActive(true);

                    InactiveEdges[i].color = Color.gray;
                    Edges[i].gameObject.SetActive(false);
                }
                else
                {
                    InactiveEdges[i].gameObject.SetActive(false);
                    Edges[i].gameObject.SetActive(true);
                    play_link_lighten_tween(i + 1);
                }
            }
        }

        for (int i = 0; i < Nodes.Length; ++i)
        {
            if (Nodes[i] == null)
            {
                continue;
            }
            // Edge sprites start from the shown flags and inactive sprites start hidden; the gray
            // checks below then swap each shown gray edge to its inactive sprite.
            Nodes[i].edge_1_sprite.gameObject.SetActive(_CurLattice._nodeList[i].edge[1].shown);
            Nodes[i].edge_2_sprite.gameObject.SetActive(_CurLattice._nodeList[i].edge[2].shown);
            Nodes[i].edge_3_sprite.gameObject.SetActive(_CurLattice._nodeList[i].edge[3].shown);
            Nodes[i].edge_0_sprite.gameObject.SetActive(_CurLattice._nodeList[i].edge[0].shown);

            Nodes[i].edge_0_inactive.gameObject.SetActive(false);
            Nodes[i].edge_1_inactive.gameObject.SetActive(false);
            Nodes[i].edge_2_inactive.gameObject.SetActive(false);
            Nodes[i].edge_3_inactive.gameObject.SetActive(false);


            // Exactly one of the locked, inactive and unlocked sprites matches a given state; the
            // background goes with every state except inactive.
            Nodes[i].locked_sprite.gameObject.SetActive(_CurLattice._nodeList[i].state == UEHostHorcruxLattice.LatticeNodeState.Locked);
            Nodes[i].inactive_sprite.gameObject.SetActive(_CurLattice._nodeList[i].state == UEHostHorcruxLattice.LatticeNodeState.Inactive);
            Nodes[i].bg_sprite.gameObject.SetActive(!(_CurLattice._nodeList[i].state == UEHostHorcruxLattice.LatticeNodeState.Inactive));
            Nodes[i].unlocked_sprite.gameObject.SetActive(_CurLattice._nodeList[i].state == UEHostHorcruxLattice.LatticeNodeState.Unlocked);
            // Node ID is i + 1, and the select tween plays for the marked node on every redraw.
            Nodes[i].select_obj.gameObject.SetActive(_CurSelectedLatticeNodeID == (i + 1));

            if (Nodes[i].select_obj.gameObject.activeSelf)
            {
                play_select_node_tween(i + 1);
            }

            Nodes[i].power_up_level_label.gameObject.SetActive(_CurLattice._nodeList[i].PowerUpLevel > 0);
            //新锻造节点Icon显示对应词条Icon
            var attr_id = _CurLatticeHorcConfig.attrs[i].attr_id;
            var addon = UEDataUtil.GetPropertyConfigByAddOnID((UInt32)attr_id);
            if (addon != null)
            {
                string sName = latticeMan.GetSpriteName(addon.addon_type);
                UEUITools.SetSpriteName(Nodes[i].unlocked_sprite, sName, UEUITools.SpriteSetType.None);
            }

            if (_CurLattice._nodeList[i].edge[0].color == UEHostHorcruxLattice.EdgeColor.Gray
                && _CurLattice._nodeList[i].edge[0].shown)
            {
                Nodes[i].edge_0_inactive.gameObject.SetActive(true);
                Nodes[i].edge_0_inactive.color = Color.gray;
                Nodes[i].edge_0_sprite.gameObject.SetActive(false);
            }

            if (_CurLattice._nodeList[i].edge[1].color == UEHostHorcruxLattice.EdgeColor.Gray
                && _CurLattice._nodeList[i].edge[1].shown)
            {
                Nodes[i].edge_1_inactive.gameObject.SetActive(true);
                Nodes[i].edge_1_inactive.color = Color.gray;
                Nodes[i].edge_1_sprite.gameObject.SetActive(false);
            }

            if (_CurLattice._nodeList[i].edge[2].color == UEHostHorcruxLattice.EdgeColor.Gray
                && _CurLattice._nodeList[i].edge[2].shown)
            {
                Nodes[i].edge_2_inactive.gameObject.SetActive(true);
                Nodes[i].edge_2_inactive.color = Color.gray;
                Nodes[i].edge_2_sprite.gameObject.SetActive(false);
            }

            if (_CurLattice._nodeList[i].edge[3].color == UEHostHorcruxLattice.EdgeColor.Gray
                && _CurLattice._nodeList[i].edge[3].shown)
            {
                Nodes[i].edge_3_inactive.gameObject.SetActive(true);
                Nodes[i].edge_3_inactive.color = Color.gray;
                Nodes[i].edge_3_sprite.gameObject.SetActive(false);
            }



            // Colors are set on all four slots whether the sprite is active or not.
            Nodes[i].edge_1_sprite.color = latticeMan.GetColorByEnum(_CurLattice._nodeList[i].edge[1].color);
            Nodes[i].edge_2_sprite.color = latticeMan.GetColorByEnum(_CurLattice._nodeList[i].edge[2].color);
            Nodes[i].edge_3_sprite.color = latticeMan.GetColorByEnum(_CurLattice._nodeList[i].edge[3].color);
            Nodes[i].edge_0_sprite.color = latticeMan.GetColorByEnum(_CurLattice._nodeList[i].edge[0].color);

            // The text is set for every level; visibility was already decided above by level > 0.
            Nodes[i].power_up_level_label.text = "+" + _CurLattice._nodeList[i].PowerUpLevel.ToString();
        }
    }

    /// <summary>
    /// Linear search of the listed entries by tid; it returns an empty string when the horcrux is
    /// not in the current, possibly filtered, list.
    /// </summary>
    private string GetHorcruxName(int horcID)
    {
        foreach (UIDataHorcrux data in _HorcruxUIData)
        {
            if (data.tid == horcID)
            {
                return data.name;
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Returns the index of the first threshold greater than the count, or the array length when
    /// none is; with ascending thresholds this is the number of thresholds reached. Example:
    /// thresholds [3, 5, 8] with count 3 gives 1, and count 2 gives 0. A null config gives 0.
    /// </summary>
    private int GetSameColorNumLevel(int sameColorNum, LATTICE_HORCRUX_CONFIG latticeHorcConfig)
    {
        if (latticeHorcConfig != null)
        {
            for (int i = 0; i < latticeHorcConfig.max_same_color_link_level.Length; i++)
            {
                if (latticeHorcConfig.max_same_color_link_level[i] > sameColorNum)
                {
                    return i;
                }
            }
            return latticeHorcConfig.max_same_color_link_level.Length;
        }
        return 0;
    }

    /// <summary>
    /// Same rule for the total power-up. Example: thresholds [10, 20] with total 20 gives 2, and
    /// total 15 gives 1.
    /// </summary>
    private int GetTotalPowerUpLevel(int totalPowerUp, LATTICE_HORCRUX_CONFIG latticeHorcConfig)
    {
        if (latticeHorcConfig != null)
        {
            for (int i = 0; i < latticeHorcConfig.power_up_level.Length; i++)
            {
                if (latticeHorcConfig.power_up_level[i] > totalPowerUp)
                {
                    return i;
                }
            }
            return latticeHorcConfig.power_up_level.Length;
        }
        return 0;
    }

    /// <summary>
    /// Returns the checked slot indices in slot order, padded with -1 to at least two entries.
    /// Example: slots 1 and 3 give [1, 3], only slot 2 gives [2, -1], and none gives [-1, -1].
    /// Three or more checked slots are all returned.
    /// </summary>
    private List<int> GetLockedEdge()
    {
        List<int> lockedEdgeList = new List<int>();
        if (Edge_0_lock != null && Edge_0_lock.IsChecked())
        {
            lockedEdgeList.Add(0);
        }
        if (Edge_1_lock != null && Edge_1_lock.IsChecked())
        {
            lockedEdgeList.Add(1);
        }
        if (Edge_2_lock != null && Edge_2_lock.IsChecked())
        {
            lockedEdgeList.Add(2);
        }
        if (Edge_3_lock != null && Edge_3_lock.IsChecked())
        {
            lockedEdgeList.Add(3);
        }
        if (lockedEdgeList.Count >= 2)
        {
            return lockedEdgeList;
        }
        else
        {
            while (lockedEdgeList.Count < 2)
            {
                lockedEdgeList.Add(-1);
            }
            return lockedEdgeList;
        }
    }

    /// <summary>
    /// Parses str as an integer and selects the tab cell with that index. A non-numeric string
    /// makes Int32.Parse throw FormatException after the base call has run.
    /// </summary>
    public override void OperateCall(string str)
    {

        base.OperateCall(str);
        int nodeId = Int32.Parse(str);
        if (AttrTabView != null)
        {
            AttrTabView.SelectCell(nodeId, true);
        }
    }

    /// <summary>
    /// Plays tween group 1 on the parent of the node's locked sprite. It plays nothing when the
    /// manager or config is missing, or when no node is currently selected, whatever nodeID is.
    /// </summary>
    public void play_node_unlock_tween(int nodeID)
    {
        var Horcruxman = UEGlobal.GetHostHorcruxLatticeMan();
        if (Horcruxman == null)
        {
            return;
        }
        UEHostHorcruxLattice.LatticeNode CurrentNode = Horcruxman.GetLatticeNodeByID(_CurLattice, _CurSelectedLatticeNodeID);
        if (CurrentNode == null)
        {
            return;
        }
        if (_CurLatticeHorcConfig == null)
        {
            return;
        }
        // Accepts node IDs 1 to 8 only.
        if (nodeID <= 0 | nodeID >= 9)
        {
            return;
        }
        UEUITools.PlayTween(Nodes[nodeID - 1].locked_sprite.gameObject.transform.parent.gameObject, 1, true, false);
    }

    /// <summary>
    /// Same guards as the unlock tween, with tween group 2 on the same parent object.
    /// </summary>
    public void play_node_upgrade_tween(int nodeID)
    {
        var Horcruxman = UEGlobal.GetHostHorcruxLatticeMan();
        if (Horcruxman == null)
        {
            return;
        }
        UEHostHorcruxLattice.LatticeNode CurrentNode = Horcruxman.GetLatticeNodeByID(_CurLattice, _CurSelectedLatticeNodeID);
        if (CurrentNode == null)
        {
            return;
        }
        if (_CurLatticeHorcConfig == null)
        {
            return;
        }
        if (nodeID <= 0 | nodeID >= 9)
        {
            return;
        }
        UEUITools.PlayTween(Nodes[nodeID - 1].locked_sprite.gameObject.transform.parent.gameObject, 2, true, false);
    }

    /// <summary>
    /// Same guards again, with tween group 3 on the parent of the node's locked sprite.
    /// </summary>
    public void play_wash_edge_tween(int nodeID)
    {
        var Horcruxman = UEGlobal.GetHostHorcruxLatticeMan();
        if (Horcruxman == null)
        {
            return;
        }
        UEHostHorcruxLattice.LatticeNode CurrentNode = Horcruxman.GetLatticeNodeByID(_CurLattice, _CurSelectedLatticeNodeID);
        if (CurrentNode == null)
        {
            return;
        }
        if (_CurLatticeHorcConfig == null)
        {
            return;
        }
        if (nodeID <= 0 | nodeID >= 9)
        {
            return;
        }
        UEUITools.PlayTween(Nodes[nodeID - 1].locked_sprite.gameObject.transform.parent.gameObject, 3, true, false);
    }

    /// <summary>
    /// Called from RefreshLatticeUI for the node whose marker is active; it plays group 10 on
    /// select_obj itself.
    /// </summary>
    public void play_select_node_tween(int nodeID)
    {
        var Horcruxman = UEGlobal.GetHostHorcruxLatticeMan();
        if (Horcruxman == null)
        {
            return;
        }
        UEHostHorcruxLattice.LatticeNode CurrentNode = Horcruxman.GetLatticeNodeByID(_CurLattice, _CurSelectedLatticeNodeID);
        if (CurrentNode == null)
        {
            return;
        }
        if (_CurLatticeHorcConfig == null)
        {
            return;
        }
        if (nodeID <= 0 | nodeID >= 9)
        {
            return;
        }
        UEUITools.PlayTween(Nodes[nodeID - 1].select_obj, 10, true, false);
    }

    /// <summary>
    /// Called from RefreshLatticeUI for each colored link. It accepts link IDs 1 to 15 and plays
    /// group 4 on Edges[linkID - 1], and like the node tweens it plays nothing unless a node is
    /// selected.
    /// </summary>
    public void play_link_lighten_tween(int linkID)
    {
        var Horcruxman = UEGlobal.GetHostHorcruxLatticeMan();
        if (Horcruxman == null)
        {
            return;
        }
        UEHostHorcruxLattice.LatticeNode CurrentNode = Horcruxman.GetLatticeNodeByID(_CurLattice, _CurSelectedLatticeNodeID);
        if (CurrentNode == null)
        {
            return;
        }
        if (_CurLatticeHorcConfig == null)
        {
            return;
        }
        if (linkID <= 0 | linkID >= 16)
        {
            return;
        }
        UEUITools.PlayTween(Edges[linkID - 1].gameObject, 4, true, false);
    }

    public void set_back_ground_tween_state()
    {
        
    }
}
