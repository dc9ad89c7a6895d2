/*
 * Shows the panel for an entry that is still locked, with two tabs: the unlock conditions, and the
 * attributes the entry reaches at its highest stage. ResetCultivateInfo fills the condition grid
 * and shows the unlock button only when every condition can activate. It then merges regular and
 * break attribute bonuses into one list for the attribute grid and sums their fight power. The
 * grid callbacks read the lists cached in fields by index, so those lists are filled before each
 * grid's UpdateView runs. Clicking unlock checks the conditions again and sends an unlock
 * operation with the storage and cultivation ids.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 锁定面板
/// </summary>
public class DlgCommonCultivateLockChild : DlgChild
{
    //分页
    public DlgSimpleTabView TabView;


    /*************************解锁条件模块**********************************/
    public GameObject ConditionNode;
    //条件列表
    public DlgGridView ConditionView;

    /*************************属性模块***************************************/
    public GameObject AttrNode;
    public DlgGridView AttrView;
    /// <summary>
    /// 战斗力
    /// </summary>
    public GameObject PowerNode;
    public UILabel PowerLabel;

    public DlgButton UnlockBtn;
    public UILabel DescLabel;

    UECultivateInfo mCultivateInfo;

    /// <summary>
    /// Cached lists read by the grid callbacks by index; the counts passed to each grid's Init come
    /// from these same lists.
    /// </summary>
    List<UECultivateUnlockCondition> mUnlockConditionLst;
    List<UECultivateInfo.CultivateAttr> mAttrLst;
    List<BreakAttribute> mBreakAttributeLst;
    List<AddonProp> mAddons;

    public override void OnInit()
    {
        base.OnInit();

        if (UnlockBtn != null)
        {
            // Registered once in OnInit rather than on every refresh, so repeated resets do not
            // stack callbacks.
            UnlockBtn.SetOnClickCallback(UnlockClickHandler);
        }
    }


    //刷新解锁条件
    //刷新属性加成
    public void ResetCultivateInfo(UECultivateInfo info)
    {
        // A null info leaves the previous content and the cached lists as they were.
        if (info == null)
        {
            return;
        }
        mCultivateInfo = info;

        if (mCultivateInfo != null)
        {

            //升阶条件
            mUnlockConditionLst = mCultivateInfo.GetUnlockCondition();
            if (mUnlockConditionLst != null)
            {
                if (ConditionView != null)
                {
                    // Init takes the cell count, and UpdateView then calls
                    // UnlockConditonCellCreate for each index.
                    ConditionView.Init(mUnlockConditionLst.Count, UnlockConditonCellCreate);
                    ConditionView.UpdateView();
                }

                // All conditions must pass. An empty list leaves unlock true, so the button is
                // shown.
                bool unlock = true;
                for (int i = 0; i < mUnlockConditionLst.Count; ++i)
                {
                    if (!mUnlockConditionLst[i].CanActive())
                    {
                        unlock = false;
                        break;
                    }
                }
                if (UnlockBtn != null)
                {
                    //全部条件满足才显示升级按钮
                    UnlockBtn.Show(unlock);
                }
            }


            //合并常规属性和突破属性
            mAttrLst = mCultivateInfo.GetMaxStageAttr();
            mBreakAttributeLst = mCultivateInfo.GetMaxStageBreakAttributes();
            mAddons = new List<AddonProp>();

            // Each regular attribute adds its max-stage addon, when it has one, and each break
            // attribute adds all of its addons. MergeAddons then combines them into mAddons, which
            // is what the grid displays.
            List<AddonProp> allAddons = new List<AddonProp>();
            for (int i = 0; i < mAttrLst.Count; ++i)
            {
                AddonProp addon = mAttrLst[i].GetMaxAddon();
                if (addon != null)
                {
                    allAddons.Add(addon);
                }
            }

            for (int i = 0; i < mBreakAttributeLst.Count; ++i)
            {
                List<AddonProp> addons = mBreakAttributeLst[i].Addons;
                if (addons != null)
                {
                    allAddons.AddRange(addons);
                }
            }
            mAddons = UEPropUtil.MergeAddons(allAddons);
            //属性加成
            if (mAddons != null && AttrView != null)
            {
                AttrView.Init(mAddons.Count, AttrCellCreate);
                AttrView.UpdateView();
            }


            // For example, regular attribute powers of 100 and 50 plus a break power of 30 show
            // "+180". A total of zero or less hides PowerNode instead.
            int power =0;
            for (int i = 0; i < mAttrLst.Count; ++i)
            {
                power+= mAttrLst[i].GetPower();
            }

            for (int i = 0; i < mBreakAttributeLst.Count; ++i)
            {
                power += mBreakAttributeLst[i].GetFightPower();
            }


            if (power >0)
            {
                if (PowerNode != null)
                {
                    PowerNode.SetActive(true);
                }
                if (PowerLabel != null)
                {
                    PowerLabel.text = "+"+power;
                }
            }
            else
            {
                if (PowerNode != null)
                {
                    PowerNode.SetActive(false);
                }
            }
        }


        if (TabView != null)
        {
            // Each reset selects tab 0, so the panel reopens on the conditions page.
            TabView.Init(TabCellSelect);
            TabView.UpdateView(0);
        }

    }

    void TabCellSelect(DlgGridCell cell, int index)
    {
        if (ConditionNode != null)
        {
            // Index 0 shows the conditions and index 1 shows the attributes; any other index hides
            // both.
            ConditionNode.SetActive(index == 0);
        }

        if (AttrNode != null)
        {
            AttrNode.SetActive(index == 1);
        }

    }


    //创建解锁条件
    void UnlockConditonCellCreate(DlgGridCell cell, int index)
    {
        DlgCommonCultivateConditionCell conditionCell = cell as DlgCommonCultivateConditionCell;
        if (conditionCell != null)
        {
            conditionCell.SetInfo(mUnlockConditionLst[index]);
        }
    }

    //创建属性
    void AttrCellCreate(DlgGridCell cell, int index)
    {
        // Cell components 0 and 1 are the attribute name label and the value label.
        UILabel attrNameLabel = cell.GetCellComponent<UILabel>(0);
        UILabel attrNumLabel = cell.GetCellComponent<UILabel>(1);
        if (attrNameLabel != null)
        {
            attrNameLabel.text = mAddons[index].GetPropTypeDesc();
        }
        if (attrNumLabel != null)
        {
            attrNumLabel.text = mAddons[index].GetValueToString();
        }
    }


    void UnlockClickHandler()
    {
        // The check is repeated at click time. A null list counts as fully satisfied.
        bool unlock = true;
        if (mUnlockConditionLst != null)
        {
            for (int i = 0; i < mUnlockConditionLst.Count; ++i)
            {
                if (!mUnlockConditionLst[i].CanActive())
                {
                    unlock = false;
                    break;
                }
            }
        }

        if (unlock)
        {
            //全部条件满足才可以解锁
            uint storageID = UEGlobal.GetCommonCultivateMan().GetCommonCultivateStorageId(mCultivateInfo.Storage);
            UEC2SCmd.GeneralGrowthOp(UECommonCultivateDef.OpType.UNLOCK, (int)storageID, (int)mCultivateInfo.CultivateId);
        }

    }


}
