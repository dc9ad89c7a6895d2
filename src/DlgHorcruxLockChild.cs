/*
 * Fills the panel for a horcrux that is not yet unlocked. It lists the unlock conditions and the
 * attributes at max stage, sums a fight power total, and sends an unlock request when every
 * condition holds. Init must run first, to get the horcrux manager and hook the button.
 * ResetHorcruxInfo fills the lists that UnlockConditonCellCreate and AttrCellCreate read by index,
 * so each view is initialised only after its list is set. A tab view switches between the
 * condition node and the attribute node.
 */
using UnityEngine;
using System.Collections.Generic;

public class DlgHorcruxLockChild : DlgChild
{
    public DlgSimpleTabView TabView;
    public GameObject ConditionNode;
    public DlgGridView ConditionView;
    public GameObject AttrNode;
    public DlgScrollView AttrView;
    public GameObject PowerNode;
    public UILabel PowerLabel;
    public DlgButton UnlockBtn;
    public UILabel DescLabel;

    /// <summary>
    /// This is the horcrux last passed to ResetHorcruxInfo; the unlock button sends it.
    /// </summary>
    uint mCurSelectHorId;
    UEHostHorcrux mHorMan;
    private List<UnLockCondition> UnlockConditionLst;
    /// <summary>
    /// AttrLst and mAddons together back the attribute view: rows below AttrLst.Count come from
    /// AttrLst, and the rest come from mAddons.
    /// </summary>
    private List<HORCRUX_STAGE_CONFIG.HORCRUX_ATTR_ITEM> AttrLst;
    private List<BreakAttribute> mBreakAttributeLst;
    private List<AddonProp> mAddons;
      
    public override void Init()
    {
        base.Init();

        mHorMan = UEGlobal.GetHostHorcruxMan();

        if (UnlockBtn != null)
        {
            UnlockBtn.SetOnClickCallback(UnlockClickHandler);
        }
    }

    public void ResetHorcruxInfo(UIDataHorcrux uiData)
    {
        if (uiData == null) return;
        mCurSelectHorId = uiData.tid;
        if (mHorMan != null)
        {
            // The button shows only if every condition reports CanActive, and an empty list leaves
            // it shown. A null list leaves the button's visibility unchanged.
            UnlockConditionLst = mHorMan.GetUnlockCondition(mCurSelectHorId);
            if (UnlockConditionLst != null)
            {
                if (ConditionView != null)
                {
                    ConditionView.Init(UnlockConditionLst.Count, UnlockConditonCellCreate);
                    ConditionView.UpdateView();
                }
                bool canUnlock = true;
                for (int i = 0; i < UnlockConditionLst.Count; ++i)
                {
                    if (!UnlockConditionLst[i].CanActive())
                    {
                        canUnlock = false;
                        break;
                    }
                }
                if (UnlockBtn != null)
                {
                    UnlockBtn.Show(canUnlock);
                }
            }

            HORCRUX_CONFIG horConf = UEHostHorcrux.GetHorcruxConfig(mCurSelectHorId);
            if (horConf == null)
            {
                return;
            }

            // Base and break attributes are both taken at maxStage, so the panel previews the
            // fully raised horcrux.
            AttrLst = mHorMan.GetHorcruxAttrInfo(mCurSelectHorId, horConf.maxStage);


            mBreakAttributeLst = mHorMan.GetBreakAttributes(mCurSelectHorId, horConf.maxStage);

            // This flattens each break attribute's Addons into one list, in order. For example,
            // breaks with 2 and 3 addons give 5 rows after the base attributes.
            mAddons = new List<AddonProp>();
            for(int i = 0; i < mBreakAttributeLst.Count; ++i)
            {
                mAddons.AddRange(mBreakAttributeLst[i].Addons);
            }

            int totalCount = 0;
            if(AttrLst != null)
            {
                totalCount += AttrLst.Count;
            }
            if(mAddons !=  null)
            {
                totalCount += mAddons.Count;
            }

            // The view is built only when AttrLst exists, because AttrCellCreate uses its Count to
            // split base rows from addon rows.
            if (AttrLst != null && AttrView != null)
            {
                AttrView.Init(totalCount, AttrCellCreate);
                AttrView.UpdateView();
            }

            int power = 0;
            for (int i = 0; AttrLst != null && i < AttrLst.Count; ++i)
            {
                // Each base attribute adds its base power plus its per-step power times
                // upper_limit. For example, base 100, 5 per step and limit 20 add 200.
                power += AttrLst[i].fight_power_base + AttrLst[i].power_each_up * AttrLst[i].upper_limit;
            }

            for (int i = 0; i < mBreakAttributeLst.Count; ++i)
            {
                 power += mBreakAttributeLst[i].GetFightPower();
            }

            // A total of zero or less hides the power node rather than showing +0.
            if (power > 0)
            {
                if (PowerNode != null)
                {
                    PowerNode.SetActive(true);
                }
                    
                if (PowerLabel != null)
                {
                    PowerLabel.text = "+" + power;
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
        // The tab view resets to tab 0, so the condition node is what shows after each reset.
        if (TabView != null)
        {
            TabView.Init(TabCellSelect);
            TabView.UpdateView(0);
        }
        
        if (DescLabel != null)
        {
            DescLabel.text = uiData.desc;
        }
    }

    /// <summary>
    /// Tab 0 shows conditions and tab 1 shows attributes; any other index hides both.
    /// </summary>
    private void TabCellSelect(DlgGridCell cell, int index)
    {
        if (ConditionNode != null)
        {
            ConditionNode.SetActive(index == 0);
        }
        if (AttrNode != null)
        {
            AttrNode.SetActive(index == 1);
        }
    }

    void UnlockConditonCellCreate(DlgGridCell cell, int index)
    {
        DlgHorcruxCondtionCell item = cell as DlgHorcruxCondtionCell;
        if (item != null)
        {
            item.SetInfo(UnlockConditionLst[index]);
        }
    }

    /// <summary>
    /// 坐骑属性列表
    /// </summary>
    void AttrCellCreate(DlgGridCell cell, int index)
    {
        // Cell component 0 is the name label and component 1 is the value label.
        UILabel name = cell.GetCellComponent<UILabel>(0);

        UILabel value = cell.GetCellComponent<UILabel>(1);


        if (name != null)
        {

            if (index < AttrLst.Count)
            {
                // attrType starts at zero while the string keys are numbered from one, so type 0
                // reads MOUNT_ATTR1.
                name.text = UEGlobal.GetString("MOUNT_ATTR" + (AttrLst[index].attrType + 1).ToString());
            }
            else
            {
                name.text = mAddons[index - AttrLst.Count].GetPropTypeDesc();
            }
        }
        if (value != null)
        {
            if (index < AttrLst.Count)
            {
                // The max-stage value is attr_max plus attr_base; for example, 30 and 10 display
                // as +40.
                value.text = "+" + (AttrLst[index].attr_max + AttrLst[index].attr_base).ToString();
            }
            else
            {
                value.text = mAddons[index - AttrLst.Count].GetValueToString();
            }
        }
    }

    /// <summary>
    /// The conditions are checked again at click time instead of relying on the button's
    /// visibility. With no condition list loaded, the request is still sent.
    /// </summary>
    void UnlockClickHandler()
    {
        bool canUnlock = true;
        if (UnlockConditionLst != null)
        {
            for (int i = 0; i < UnlockConditionLst.Count; ++i)
            {
                if (!UnlockConditionLst[i].CanActive())
                {
                    canUnlock = false;
                    break;
                }
            }
        }
         

        if (canUnlock)
        {
            // This sends the request for the last selected horcrux; this handler does not refresh
            // the panel itself.
            UEC2SCmd.HorcruxUnlock(mCurSelectHorId);
        }
    }
}
