/*
 * Shows one break attribute stage. Init stores the attribute, writes its stage description, fills
 * the addon grid with one name and value row per addon through OnCreateAddonCell, and grays the
 * cell when the attribute is not open.
 */
using UnityEngine;
using System;

public class DlgBreakAttributeCell : DlgFitContentScrollCell
{
    #region 控件
    public UILabel StageLabel;
    public DlgGridView AddonGridView;
    #endregion
    #region 变量
    BreakAttribute mBreakAttribute;
    #endregion

    #region 生命周期
    public override void OnInit()
    {
        base.OnInit();
    }
    #endregion

    #region 方法
    public void Init(BreakAttribute attribute)
    {
        mBreakAttribute = attribute;

        if (StageLabel != null)
        {
            StageLabel.text = attribute.GetStageDesc();
        }
        if (AddonGridView != null && attribute != null && attribute.Addons != null)
        {
            AddonGridView.Init(attribute.Addons.Count, OnCreateAddonCell);
            AddonGridView.UpdateView();
        }

        // SetGray is called only when the gray state actually has to change.
        if (mIsGray != !attribute.IsOpen())
        {
            SetGray(!attribute.IsOpen());
        }
    }
    #endregion

    #region 保护及私有方法
    private void OnCreateAddonCell(DlgGridCell cell, int index)
    {
        // Component 0 holds the addon name and component 1 its value.
        UILabel nameLabel = cell.GetCellComponent<UILabel>(0);
        UILabel valueLabel = cell.GetCellComponent<UILabel>(1);

        if (nameLabel != null)
        {
            nameLabel.text = mBreakAttribute.Addons[index].GetPropTypeDesc();
        }
        if (valueLabel != null)
        {
            valueLabel.text = mBreakAttribute.Addons[index].GetValueToString();
        }
    }
    #endregion
}
