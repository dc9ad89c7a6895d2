/*
 * Hover panel for an equipment soul that passes the soul to its child dialogs and can open a
 * preview of every base and addon property the soul can have. Init records where the hover was
 * opened from and then calls UpdateItem. UpdateItem finds the item's static data by template id,
 * initializes the message, operation and link children, and hides the preview. ShowPreview fetches
 * the two property lists, keeps them in fields, and fills two scroll views whose cell callbacks
 * format each entry's name and value range.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class DlgEquipSoulHover : DlgPanel
{
    /// <summary>
    /// Controls whether the operation child is shown; only ItemPack shows it.
    /// </summary>
    public enum From
    {
        ItemPack,
        Other,
    }

    public UEIvtrEquipSoul IvtrSoul;

    public GameObject PreivewNode;
    public DlgButton PreviewCloseBtn;

    public DlgScrollView BaseView;
    public DlgScrollView AddonView;

    private From mFrom;
    private UIDataIvtrItem mItemData;
    private int mPackIndex;

    private List<REFINE_ADDON_CONFIG> mBasePropLst;
    private List<REFINE_ADDON_CONFIG> mAddonPropLst;

    public override void OnInit()
    {
        base.OnInit();
        if (PreviewCloseBtn != null)
        {
            PreviewCloseBtn.SetOnClickCallback(PreviewCloseOnClick);
        }
    }

    public void Init(UEIvtrEquipSoul soul, From from, int packIndex = -1)
    {
        this.mFrom = from;
        this.mPackIndex = packIndex;
        this.UpdateItem(soul, mPackIndex);
    }

    public void UpdateItem(UEIvtrEquipSoul soul, int packIndex)
    {
        this.mPackIndex = packIndex;
        this.IvtrSoul = soul;
        var ivtrItemLst = UIDataUtil.GetLstIvtrItem();
        UIDataIvtrItem itemData = null;
        // The loop has no break, so when several entries share the tid the last one is kept;
        // itemData stays null when none match.
        for (int i = 0; i < ivtrItemLst.Count; ++i)
        {
            if (ivtrItemLst[i].tid == this.IvtrSoul.Tid)
            {
                itemData = ivtrItemLst[i];
            }
        }
        this.mItemData = itemData;
        DlgEquipSoulHoverMsg msgCtrl = GetDialog<DlgEquipSoulHoverMsg>();
        if (msgCtrl != null)
        {
            msgCtrl.Init(this.IvtrSoul);
        }
        DlgEquipSoulHoverOperation oprNotify = GetDialog<DlgEquipSoulHoverOperation>();
        if (oprNotify != null)
        {
            oprNotify.Init(this.IvtrSoul, this.mPackIndex);
            // Operations are shown only when the hover was opened from the item pack.
            oprNotify.Show(this.mFrom == From.ItemPack);
        }
        DlgItemHoverLink link = GetDialog<DlgItemHoverLink>();
        if (link != null)
        {
            link.Init(this.IvtrSoul, itemData);
        }
        // Each update starts with the preview closed; ShowPreview reopens and refills it.
        if (PreivewNode != null)
        {
            PreivewNode.SetActive(false);
        }
    }

    private void PreviewCloseOnClick()
    {
        if (PreivewNode != null)
        {
            PreivewNode.SetActive(false);
        }
    }
    public void ShowPreview()
    {
        if (PreivewNode != null)
        {
            PreivewNode.SetActive(true);
        }
        if (IvtrSoul != null)
        {
            // The lists are kept in fields because the cell callbacks index into them by position.
            // Each view gets its list's count, so a list must not shrink while its view can still
            // create cells.
            mAddonPropLst = IvtrSoul.GetAllAddonPropLst();
            if (mAddonPropLst != null && AddonView != null)
            {
                AddonView.Init(mAddonPropLst.Count, PropCellCreate);
                AddonView.UpdateView();
            }

            mBasePropLst = IvtrSoul.GetAllBasePropLst();
            if (mBasePropLst != null && BaseView != null)
            {
                BaseView.Init(mBasePropLst.Count, BasePropCellCreate);
                BaseView.UpdateView();
            }
        }
    }

    private void PropCellCreate(DlgGridCell cell, int index)
    {
        UILabel label = cell.GetCellComponent<UILabel>(0);
        if (label != null)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(string.Format(UEGlobal.GetString("PROP_COLOR_NAME"), GetTypeDesc(mAddonPropLst[index])));
            sb.Append(GetValueDesc(mAddonPropLst[index]));
            label.text = sb.ToString();
        }
    }

    private void BasePropCellCreate(DlgGridCell cell, int index)
    {
        UILabel label = cell.GetCellComponent<UILabel>(0);
        if (label != null)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(string.Format(UEGlobal.GetString("PROP_COLOR_NAME"), GetTypeDesc(mBasePropLst[index])));
            sb.Append(GetValueDesc(mBasePropLst[index]));
            label.text = sb.ToString();
        }
    }

    /// <summary>
    /// Prefers the data manager text when desc_text is positive; otherwise it uses the localized
    /// string keyed by ADDON_TYPE_ followed by the prop type.
    /// </summary>
    private string GetTypeDesc(REFINE_ADDON_CONFIG addonConf)
    {
        if (addonConf != null && addonConf.desc_text > 0 && UEGlobal.GetDataMan() != null)
        {
            return UEGlobal.GetDataMan().GetTextByID(addonConf.desc_text);
        }
        return UEGlobal.GetString("ADDON_TYPE_" + addonConf.prop_type);
    }

    /// <summary>
    /// Formats a property value or range. Mastery or resistance types convert low and high through
    /// GetMasterOrResistFloat and append %. When diff is 0 the raw numbers are shown. Otherwise the
    /// values are treated as fractions and shown as percentages with up to two decimals; for
    /// example, low 0.05 and high 0.125 give "5% ~ 12.5%". When low equals high, a single value is
    /// shown instead of a range.
    /// </summary>
    private string GetValueDesc(REFINE_ADDON_CONFIG addonConf)
    {
        if (addonConf == null)
        {
            return string.Empty;
        }
        if (UEGlobal.IsMasterOrResist((int)addonConf.prop_type))
        {
            if (addonConf.low == addonConf.high)
            {
                float val = UEGlobal.GetMasterOrResistFloat((int)addonConf.low);
                return val.ToString() + "%";
            }
            float val1 = UEGlobal.GetMasterOrResistFloat((int)addonConf.low);
            return val1.ToString() + "% ~ " + UEGlobal.GetMasterOrResistFloat((int)addonConf.high).ToString() + "%";
        }

        if (addonConf.diff == 0)
        {
            if (addonConf.low == addonConf.high)
            {
                return addonConf.low.ToString();
            }
            return addonConf.low.ToString() + "~" + addonConf.high.ToString();
        }
        if (addonConf.low == addonConf.high)
        {
            float low = addonConf.low * 100f;
            return low.ToString("0.##") + "%";
        }
        else
        {
            float low = addonConf.low * 100f;
            float high = addonConf.high * 100f;
            return low.ToString("0.##") + "% ~ " + high.ToString("0.##") + "%";
        }
    }
}
