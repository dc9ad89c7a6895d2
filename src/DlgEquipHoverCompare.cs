/*
 * Builds the comparison view between CurItem and DestItem. The fight power label shows the
 * difference in power, and every addon property found on either item becomes one coloured line in
 * a scroll view. Init returns early for a null current item. Otherwise AddAllCompareDesc refills
 * mCompProps, and the scroll view's cell callback then reads those strings by index, so the list
 * must be filled before the scroll view is initialised.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DlgEquipHoverCompare : DlgChild
{
    public UILabel _fightPoint;
    public DlgScrollView _scrollView;
    public GameObject _recommend;

    public UEIvtrEquip CurItem;
    public UEIvtrEquip DestItem;

    /// <summary>
    /// One formatted line per scroll cell. It is cleared on each Init, and its count sets the
    /// number of cells.
    /// </summary>
    List<string> mCompProps = new List<string>();

    public void Init(UEIvtrEquip curItem, UEIvtrEquip destItem)
    {
        CurItem = curItem;
        DestItem = destItem;

        //1.装备战力提升
        //2.装备属性提升列表
        if (CurItem == null)
        {
            return;
        }

        //更新装备战力
        if (_fightPoint != null)
        {
            // Without a target the target power is 0, so the label shows the current item's whole
            // power as a gain. The current item is queried with true and the target with false.
            int destFightPoint = destItem != null ? destItem.GetFinalFightPower(false) : 0;
            _fightPoint.text = GetCompareString(UEGlobal.GetString("FIGHT_POWER"), curItem.GetFinalFightPower(true),
                destFightPoint, true, true);
        }

        mCompProps.Clear();
        AddAllCompareDesc();

        //更新列表
        if (_scrollView != null)
        {
            // The cell count is fixed from mCompProps here, before UpdateView asks for cells
            // through OnCreateCellCallback.
            _scrollView.Init(mCompProps.Count, OnCreateCellCallback);
            _scrollView.UpdateView(-1);
        }
    }

    void OnCreateCellCallback(DlgGridCell cell, int index)
    {
        // Reads the first UILabel registered on the cell and writes the line for that index into
        // it.
        UILabel label = cell.GetCellComponent<UILabel>(0);
        if (label != null)
        {
            label.text = mCompProps[index];
        }
    }

    /// <summary>
    /// Holds both items' values for one property type, keeping the int or float pair that the
    /// type's isInt flag selects.
    /// </summary>
    class PropCompareStruct
    {
        public string desc;
        public bool isInt;
        public uint type;
        public int curIntValue;
        public int destIntValue;
        public float curFloatValue;
        public float destFloatValue;
    }

    /// <summary>
    /// Lines with no difference are dropped, because showNoDiff is false here and GetCompareString
    /// then returns null.
    /// </summary>
    private void AddCompareString(string desc, float cur, float dest, bool isInt)
    {
        string str = GetCompareString(desc, cur, dest, isInt, false);
        if (!string.IsNullOrEmpty(str))
        {
            mCompProps.Add(str);
        }
    }

    //获得比较字符串
    //cur, dest相比用于对比两个item
    private string GetCompareString(string desc, float cur, float dest, bool isInt, bool showNoDiff)
    {
        string color;
        string diff;

        // The difference is current minus target. Example: 120 against 100 gives green "+20".
        // Float inputs 5 and 7.5 give -2.5, shown in red as "-2.5%", since a negative number's
        // text already carries its minus sign.
        float diffVal = cur - dest;

        if (!showNoDiff && diffVal == 0)
        {
            return null;
        }

        string diffText = null;
        if (!isInt)
        {
            diffText = diffVal.ToString("0.##");
        }
        else
        {
            diffText = diffVal.ToString("0.##");
        }

        if (diffVal > 0)
        {
            color = "[00ff00]";
            diff = "+" + diffText;
        }
        else if (diffVal < 0)
        {
            color = "[ff0000]";
            diff = "" + diffText;
        }
        else
        {
            // A zero difference reaches here only when showNoDiff is true: no colour tag, shown as
            // "+0".
            color = "";
            diff = "+" + diffText;
        }

        if (!isInt)
        {
            diff += "%";
        }

        return color + desc + diff;
    }

    private void AddAllCompareDesc()
    {
        List<PropCompareStruct> compList = new List<PropCompareStruct>();

        // The current item's dictionary is requested with true and the target's with false. A
        // missing target becomes an empty dictionary, so every current property is compared
        // against 0.
        Dictionary<uint, AddonProp> curDic = CurItem.GetAllPropDic(true);
        Dictionary<uint, AddonProp> destDic;
        if (DestItem != null)
        {
            destDic = DestItem.GetAllPropDic(false);
        }
        else
        {
            destDic = new Dictionary<uint, AddonProp>();
        }

        // The first pass walks the target's keys, taking the current value where one exists and 0
        // where it does not. The second pass adds keys only the current item has, so each property
        // type appears once: target keys first, then current-only keys.
        Dictionary<uint, AddonProp>.Enumerator e = destDic.GetEnumerator();
        while (e.MoveNext())
        {
            PropCompareStruct cata = new PropCompareStruct();

            AddonProp prop;
            //两个物品都有，遍历destDic即可
            if (curDic.TryGetValue(e.Current.Key, out prop))
            {
                cata.desc = e.Current.Value.GetPropTypeDesc();
                cata.isInt = e.Current.Value.isInt;
                cata.type = e.Current.Value.type;
                cata.curIntValue = prop.intValue;
                cata.curFloatValue = prop.floatValue;
                cata.destIntValue = e.Current.Value.intValue;
                cata.destFloatValue = e.Current.Value.floatValue;
            }
            else
            {
                cata.desc = e.Current.Value.GetPropTypeDesc();
                cata.isInt = e.Current.Value.isInt;
                cata.type = e.Current.Value.type;
                cata.curIntValue = 0;
                cata.curFloatValue = 0;
                cata.destIntValue = e.Current.Value.intValue;
                cata.destFloatValue = e.Current.Value.floatValue;
            }

            compList.Add(cata);
        }

        //当前item有，最开始遍历没遍历到
        e = curDic.GetEnumerator();
        while (e.MoveNext())
        {
            AddonProp destProp;
            if (!destDic.TryGetValue(e.Current.Key, out destProp))
            {
                PropCompareStruct cata = new PropCompareStruct();
                cata.desc = e.Current.Value.GetPropTypeDesc();
                cata.isInt = e.Current.Value.isInt;
                cata.type = e.Current.Value.type;
                cata.curIntValue = e.Current.Value.intValue;
                cata.curFloatValue = e.Current.Value.floatValue;
                cata.destIntValue = 0;
                cata.destFloatValue = 0;

                compList.Add(cata);
            }
        }

        for (int i = 0; i < compList.Count; i++)
        {
            if (compList[i].type == 57u) //强化等级属性不用比较
            {
                continue;
            }

            // Master or resist types turn their int values into floats through
            // UEGlobal.GetMasterOrResistFloat and are shown with a percent sign. Other float
            // properties are multiplied by 100, so 0.05 is shown as 5%.
            if (UEGlobal.IsMasterOrResist((int)compList[i].type))
            {
                AddCompareString(compList[i].desc, UEGlobal.GetMasterOrResistFloat(compList[i].curIntValue),
                    UEGlobal.GetMasterOrResistFloat(compList[i].destIntValue), false);
            }
            else if (compList[i].isInt)
            {
                AddCompareString(compList[i].desc, compList[i].curIntValue, compList[i].destIntValue, true);
            }
            else
            {
                AddCompareString(compList[i].desc, compList[i].curFloatValue * 100.0f, compList[i].destFloatValue * 100.0f, false);
            }
        }
    }

    public override void OnHide()
    {
        base.OnHide();
    }

    public override void OnShow()
    {
        base.OnShow();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        mCompProps = null;
    }
}
