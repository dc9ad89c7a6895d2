/*
 * Hosts the gem tabs: selecting a tab closes the other child dialogs and opens the one for that
 * index, and Hide and Close are passed on to every child that was opened.
 */
using UnityEngine;

public class DlgGemMain : DlgPanel {
    public DlgSimpleTabView TabView;
    DlgChild[] mChilds;

    public enum GEM_CHILD
    {
        GEM_INLAY,
        GEM_COMPOSE,
        GEM_SLOT_REFINE,
        GEM_TRANSFORM,
        NUM
    }

    public override void OnInit() {
        base.OnInit();
        // One slot per GEM_CHILD value, filled as tabs are opened, so the loops below can skip
        // null slots for tabs not opened yet.
        mChilds = new DlgChild[(int)GEM_CHILD.NUM];
        if(TabView != null) {
            TabView.Init(TabViewSelectHandler);
            TabView.UpdateView(0);
        }
    }

    void TabViewSelectHandler(DlgGridCell cell, int index) {
        for(int i = 0; i < mChilds.Length; ++i) {
            if(i != index) {
                if(mChilds[i] != null) mChilds[i].Close();
            }
        }
        // An index with no matching branch leaves its slot unchanged after the other children are
        // closed.
        if(index == (int)GEM_CHILD.GEM_INLAY) {
            mChilds[index] = UEGlobal.GetUIMan().OpenDialog<DlgGemInlay>(false);
        }else if(index == (int)GEM_CHILD.GEM_COMPOSE) {
            mChilds[index] = UEGlobal.GetUIMan().OpenDialog<DlgGemCompose>(false);
        }else if(index == (int)GEM_CHILD.GEM_SLOT_REFINE) {
            mChilds[index] = UEGlobal.GetUIMan().OpenDialog<DlgGemSlotRefine>(false);
        }else if(index == (int)GEM_CHILD.GEM_TRANSFORM) {
            mChilds[index] = UEGlobal.GetUIMan().OpenDialog<DlgGemChange>(false);
        }
    }

    public override void Hide() {
        base.Hide();
        for(int i = 0; i < mChilds.Length; ++i) {
            if(mChilds[i] != null) mChilds[i].Hide();
        }
    }

    public override void Close() {
        for(int i = 0; i < mChilds.Length; ++i) {
            if(mChilds[i] != null) mChilds[i].Close();
        }
        base.Close();
    }

    public void ShowChild(GEM_CHILD type) {
        if(TabView != null) {
            TabView.SelectCell((int)type, true);
        }
    }

    protected override void OnDestroy() {
        base.OnDestroy();
        mChilds = null;
    }

    /// <summary>
    /// A numeric string selects that tab; anything that does not parse as an integer is ignored.
    /// </summary>
    public override void OperateCall(string str) {
        base.OperateCall(str);
        int child = 0;
        if (int.TryParse(str, out child))
        {
            if (TabView != null)
            {
                TabView.SelectCell(child, true);
            }
        }
    }
}
