/*
 * A panel with two tabs: tab 0 opens DlgGeneralize and tab 1 opens DlgGeneralizeBind, closing the
 * other child first, so only one child is open at a time. On init it also chooses whether TipLabel
 * and the bind cell Cell2 are visible, based on the host level and on whether the host's bound
 * leader exists and has passed its timeout in server time. Closing the panel closes any child
 * still open.
 */
using LANRAREL;
using UnityEngine;

public class DlgGeneralizeMain : DlgPanel {
    public DlgSimpleTabView TabView;

    private DlgGeneralize GeneralizeChild;
    private DlgGeneralizeBind GeneralizeBindChild;

    public UILabel TipLabel; // 等级
    public GameObject Cell2; // 绑定推广人

    public override void OnInit()
    {
        base.OnInit();
        TabView.Init(TabSelect);
        TabView.UpdateView(0);

        int Level = UEGlobal.GetHostPlayerLevel();
        var SpreadInfo = UEGlobal.GetSpreadInfo();

        // At level 35 or above: no leader shows the tip and hides Cell2, an expired leader hides
        // both, and an active leader shows only Cell2. Example: level 40 with a leader timeout
        // already passed hides both.
        if (Level >= 35)
        {
            // 没有推广者且等级已经达到35级
            if (SpreadInfo == null || SpreadInfo.mInfo == null || (SpreadInfo != null && SpreadInfo.mInfo != null && SpreadInfo.mInfo.leader == null))
            {
                if (TipLabel != null)
                    TipLabel.gameObject.SetActive(true);
                if (Cell2 != null)
                    Cell2.SetActive(false);

            }
            else if (SpreadInfo != null && SpreadInfo.mInfo != null && SpreadInfo.mInfo.leader != null && SpreadInfo.mInfo.leader.timeout <= UEGlobal.GetGame().GetServGMTTime())
            {
                //绑定推广人过期
                if (TipLabel != null)
                    TipLabel.gameObject.SetActive(false);
                if (Cell2 != null)
                    Cell2.SetActive(false);
            }
            else if (SpreadInfo != null && SpreadInfo.mInfo != null && SpreadInfo.mInfo.leader != null && SpreadInfo.mInfo.leader.timeout > UEGlobal.GetGame().GetServGMTTime())
            {
                if (TipLabel != null)
                    TipLabel.gameObject.SetActive(false);
                if (Cell2 != null)
                    Cell2.SetActive(true);
            }
        }
        else
        {
            // Below level 35, an expired leader hides both widgets.
            if (SpreadInfo != null && SpreadInfo.mInfo != null && SpreadInfo.mInfo.leader != null && SpreadInfo.mInfo.leader.timeout <= UEGlobal.GetGame().GetServGMTTime())
            {
                if (TipLabel != null)
                    TipLabel.gameObject.SetActive(false);
                if (Cell2 != null)
                    Cell2.SetActive(false);
            }
            else
            {
                // Below level 35, this branch covers both an active leader and no leader at all:
                // Cell2 is shown and the tip is hidden.
                if (TipLabel != null)
                    TipLabel.gameObject.SetActive(false);
                if (Cell2 != null)
                    Cell2.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Only indices 0 and 1 are handled; any other index opens and closes nothing.
    /// </summary>
    void TabSelect(DlgGridCell cell, int index)
    {
        switch (index)
        {
            case 0:
                if (GeneralizeBindChild != null)
                {
                    GeneralizeBindChild.Close();
                    GeneralizeBindChild = null;
                }
                GeneralizeChild = UEGlobal.GetUIMan().OpenDialog<DlgGeneralize>();
                break;
            case 1:
                if (GeneralizeChild != null)
                {
                    GeneralizeChild.Close();
                    GeneralizeChild = null;
                }
                GeneralizeBindChild = UEGlobal.GetUIMan().OpenDialog<DlgGeneralizeBind>();
                break;
        }
    }

    public override void OnClose()
    {
        base.OnClose();
        // The child fields are not cleared here, only closed.
        if (GeneralizeChild != null)
        {
            GeneralizeChild.Close();
        }
        if (GeneralizeBindChild != null)
        {
            GeneralizeBindChild.Close();
        }
    }

}
