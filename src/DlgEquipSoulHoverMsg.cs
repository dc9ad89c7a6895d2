/*
 * Fills the detail part of an equipment soul hover: the item icon, the base properties (or, when
 * the soul has none, the item's description), the addon property lines and the suit bonuses. Init
 * also counts how many equipped items carry a soul from the same suit. SuiteCellCreate compares
 * that count with each suit bonus's required number and grays out the bonuses not yet reached. The
 * suit list is kept in a field because the grid view builds its cells from it through the
 * callback.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class DlgEquipSoulHoverMsg : DlgChild
{
    /// <summary>
    ///   装备修饰物
    /// </summary>
    public DlgEquipSoulItem SoulItem;
    /// <summary>
    ///   修饰物锁
    /// </summary>
    public UISprite LockIcon;
    public GameObject PartNode;
    public UISprite PartIcon;

    public UILabel ReinforceLv;
    public UILabel BasePropTitle;
    public UILabel BasePropLabel;
    public UILabel AddonPropLabel;

    public DlgGridView SuitInfoView;

    /// <summary>
    ///   已装备的同套装修饰物数量
    /// </summary>
    private int mSuiteSoulNum;
    private List<SuiteInfo> mSuiteLst;
    public void Init(UEIvtrEquipSoul soul)
    {
        if (this.SoulItem != null)
        {
            SoulItem.SetItem(soul);
        }

        // Souls with base properties show them together with the reinforce level and the part
        // icon. Otherwise the first item entry with the same tid supplies a parsed description,
        // and the level text and part node are cleared.
        if (soul.BaseAddonProp != null)
        {
            if (BasePropTitle != null)
            {
                BasePropTitle.text = UEGlobal.GetString("BASE_PROP");
            }
            if (BasePropLabel != null)
            {
                BasePropLabel.text = soul.BaseAddonProp.GetDesc();
            }
            if (ReinforceLv != null)
            {
                ReinforceLv.text = string.Format(UEGlobal.GetString("EQUIP_PROP_REINFORCE_LV"), soul.GetReinforceLv().ToString());
            }

            if (PartNode != null)
            {
                PartNode.SetActive(true);
                UEUITools.SetSpriteName(PartIcon, soul.GetPartIcon());
            }
        }
        else
        {
            var ivtrItemLst = UIDataUtil.GetLstIvtrItem();
            UIDataIvtrItem itemData = null;
            for (int i = 0; i < ivtrItemLst.Count; ++i)
            {
                if (ivtrItemLst[i].tid == soul.Tid)
                {
                    itemData = ivtrItemLst[i];
                    break;
                }
            }
            if (itemData != null && BasePropLabel != null)
            {
                BasePropLabel.text = UIUtility.ParseText(itemData.desc);
            }
            if (BasePropTitle != null)
            {
                BasePropTitle.text = UEGlobal.GetString("ITEM_INTRODUCE");
            }
            if (ReinforceLv != null)
            {
                ReinforceLv.text = string.Empty;
            }
            if (PartNode != null)
            {
                PartNode.SetActive(false);
            }
        }




        if (soul.AddonPropLst != null)
        {
            StringBuilder sb = new StringBuilder();
            // An empty addon list still fills four lines with the empty-slot text; a null list
            // leaves the label unchanged.
            if (soul.AddonPropLst.Count == 0)
            {
                for (int i = 0; i < 4; ++i)
                {
                    sb.Append(UEGlobal.GetString("EQUIP_SOUL_ADDON_EMPTY"));
                    sb.AppendLine();
                }
            }
            else
            {
                for (int i = 0; i < soul.AddonPropLst.Count; ++i)
                {
                    sb.Append(soul.AddonPropLst[i].GetDesc());
                    sb.AppendLine();
                }
            }

            if (this.AddonPropLabel != null)
            {
                this.AddonPropLabel.text = sb.ToString();
            }
        }

        // Reset on every Init so the count does not carry over between souls; it stays 0 when the
        // soul has no DBEssence or no equipment pack is available.
        this.mSuiteSoulNum = 0;
        if (soul.DBEssence != null)
        {
            var id_suit = soul.DBEssence.id_suit;
            var pack = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_EQUIPMENT);
            if (pack != null)
            {
                // Counts every equipped item whose inlaid soul has the same suit id, skipping
                // empty slots and items of other classes. The soul being shown is counted too if
                // it is itself inlaid in an equipped item.
                for (int i = 0; i < pack.GetSize(); i++)
                {
                    var item = pack.GetItem(i, false);
                    if (item != null && item.ClassID == IVTR_ITEMCLASS.ICID_EQUIP)
                    {
                        var equip = item as UEIvtrEquip;
                        if (equip != null)
                        {
                            var inlayedSoul = equip.GetInlayEquipSoul();
                            if (inlayedSoul != null && inlayedSoul.DBEssence != null)
                            {
                                if (inlayedSoul.DBEssence.id_suit == id_suit)
                                {
                                    this.mSuiteSoulNum += 1;
                                }
                            }
                        }
                    }
                }
            }
        }
        // A null suit list gives the grid zero cells.
        mSuiteLst = soul.GetSuitProp();
        int suiteNum = 0;
        if (mSuiteLst != null)
        {
            suiteNum = mSuiteLst.Count;
        }
        if (SuitInfoView != null)
        {
            SuitInfoView.Init(suiteNum, SuiteCellCreate);
            SuitInfoView.UpdateView();
        }
    }

    /// <summary>
    /// Joins the bonus's addon descriptions with line breaks, with none after the last, and formats
    /// them with the required soul count. The cell is grayed when fewer matching souls are
    /// equipped: with 3 equipped, a bonus that needs 2 shows normally and one that needs 4 is gray.
    /// </summary>
    private void SuiteCellCreate(DlgGridCell cell, int index)
    {
        SuiteInfo info = mSuiteLst[index];

        StringBuilder builder = new StringBuilder();
        for (int i = 0; i < info.addonLst.Count; ++i)
        {
            builder.Append(info.addonLst[i].GetDesc());
            if (i < info.addonLst.Count - 1)
            {
                builder.AppendLine();
            }
        }

        string text = string.Format(UEGlobal.GetString("EQUIP_SOUL_SUITE_PROP"), info.SoulNum, builder.ToString());
        UILabel lbl = cell.GetCellComponent<UILabel>(0);
        if (lbl != null)
        {
            lbl.text = text;
        }
        if (mSuiteSoulNum >= info.SoulNum)
        {
            cell.SetGray(false);
        }
        else
        {
            cell.SetGray(true);
        }
    }
}
