/*
 * Hosts the equipment strengthening tabs and opens one child dialog per tab: reinforce, upgrade,
 * recast and advance. The tab view takes its labels from the enum index. Selecting a tab calls
 * ShowChild, which closes every other stored child and opens the chosen one only when its slot is
 * still empty, keeping it in mChildDlgs. Close shuts all stored children before the panel itself.
 * OperateCall lets a numeric string select a tab from outside.
 */
using UnityEngine;

public class DlgEquipStrengthen : DlgPanel
{
    public enum ChildPanelEnum
    {
        reinfore,
        upgrade,
        recast,
        Advance,
        /// <summary>
        /// count equals the number of tabs, matching the literal 4 used to size mChildDlgs.
        /// </summary>
        count
    }

    public DlgSimpleTabView TabView;

    private DlgPanel[] mChildDlgs;

    public override void OnPostInit()
    {
        base.OnPostInit();
        // Created before the tab view is set up, because tab selection stores children here;
        // ShowChild returns early while it is null.
        this.mChildDlgs = new DlgPanel[4];
        if (this.TabView != null)
        {
            this.TabView.Init(new DlgGridViewBase.DelegateCellEvent(this.TabCellCreate), new DlgGridViewBase.DelegateCellEvent(this.TabCellSelect));
            this.TabView.UpdateView(0);
        }
    }

    private void TabCellCreate(DlgGridCell cell, int index)
    {
        UILabel cellComponent = cell.GetCellComponent<UILabel>(0);
        if (cellComponent != null)
        {
            // An index outside the four tabs leaves the label as it was.
            switch ((DlgEquipStrengthen.ChildPanelEnum)index)
            {
                case DlgEquipStrengthen.ChildPanelEnum.reinfore:
                    cellComponent.text = UEGlobal.GetString("REINFORCE_TAB1");
                    break;
                case DlgEquipStrengthen.ChildPanelEnum.upgrade:
                    cellComponent.text = UEGlobal.GetString("REINFORCE_TAB2");
                    break;
                case DlgEquipStrengthen.ChildPanelEnum.recast:
                    cellComponent.text = UEGlobal.GetString("REINFORCE_TAB3");
                    break;
                case DlgEquipStrengthen.ChildPanelEnum.Advance:
                    cellComponent.text = UEGlobal.GetString("REINFORCE_TAB4");
                    break;
            }
        }
    }

    private void TabCellSelect(DlgGridCell cell, int index)
    {
        this.ShowChild((DlgEquipStrengthen.ChildPanelEnum)index);
    }

    private void ShowChild(DlgEquipStrengthen.ChildPanelEnum type)
    {
        if (this.mChildDlgs == null)
        {
            return;
        }
        // One pass closes every stored dialog except the chosen one. At the chosen index a dialog
        // is opened only when the slot is empty; a stored dialog there is left as it is.
        for (int i = 0; i < this.mChildDlgs.Length; i++)
        {
            if (i != (int)type && this.mChildDlgs[i] != null)
            {
                this.mChildDlgs[i].Close();
            }
            if (i == (int)type && this.mChildDlgs[i] == null)
            {
                switch (type)
                {
                    case DlgEquipStrengthen.ChildPanelEnum.reinfore:
                        this.mChildDlgs[i] = UEGlobal.GetUIMan().OpenDialog<DlgEquipReinforce>(false);
                        break;
                    case DlgEquipStrengthen.ChildPanelEnum.upgrade:
                        this.mChildDlgs[i] = UEGlobal.GetUIMan().OpenDialog<DlgEquipUpgrade>(false);
                        break;
                    case DlgEquipStrengthen.ChildPanelEnum.recast:
                        this.mChildDlgs[i] = UEGlobal.GetUIMan().OpenDialog<DlgEquipRecast>(false);
                        break;
                    case DlgEquipStrengthen.ChildPanelEnum.Advance:
                        this.mChildDlgs[i] = UEGlobal.GetUIMan().OpenDialog<DlgEquipAdvance>(false);
                        break;
                }
            }
        }
    }

    public override void Close()
    {
        // Children are closed first and stay in mChildDlgs afterwards.
        if (this.mChildDlgs != null)
        {
            for (int i = 0; i < this.mChildDlgs.Length; i++)
            {
                if (this.mChildDlgs[i] != null)
                {
                    this.mChildDlgs[i].Close();
                }
            }
        }
        base.Close();
    }

    public override void OperateCall(string str)
    {
        base.OperateCall(str);
        int index = 0;
        // A string that isn't an integer is ignored; for example "2" selects the recast tab.
        if (int.TryParse(str, out index) && this.TabView != null)
        {
            this.TabView.SelectCell(index, true);
        }
    }
}
