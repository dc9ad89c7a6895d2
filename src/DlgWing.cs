using System.Collections.Generic;
public class DlgWing : DlgPanel
{
    public void BreakSet(UEHostWing.WingInfo.UnLock unlockInfo)
    {
    }

    public List<WingCell> cellData = new List<WingCell>();

    public void EffectFly(int bless)
    {
    }

    public void FireBreakEffect()
    {
    }

    public void FireCellTween()
    {
    }

    public bool FireEffect;

    // The first wing that is not locked; the first wing when all are.
    public int GetFirstCanDo()
    {
        for (int i = 0; i < cellData.Count; i++)
        {
            if (cellData[i].state != WING_STATE.WING_STATE_LOCKED)
            {
                return i;
            }
        }
        return 0;
    }

    // One cell a wing of the UI data, locked until the host's wing info says otherwise.
    public override void OnShow()
    {
        base.OnShow();

        cellData.Clear();
        List<UIDataWing> wings = UIDataUtil.GetLstWing();
        for (int i = 0; wings != null && i < wings.Count; i++)
        {
            WingCell cell = new WingCell();
            cell.wingID = (int)wings[i].tid;
            cell.name = wings[i].name;
            cell.uiData = wings[i];
            cell.state = WING_STATE.WING_STATE_LOCKED;
            cellData.Add(cell);
        }
    }

    public void InitWingDisPlayType(WING_UI_TYPE wing)
    {
    }

    public int mCurSelWingID;

    public int mNowPage;

    public void OKSet(UEHostWing.WingInfo.UnLock unLock2, bool flag)
    {
    }

    public void RefreshGold()
    {
    }

    public void SetLimitActiveShow(int id)
    {
    }

    public void ShowMsgTip(int arg0)
    {
    }

    public void StopLoopEffect()
    {
    }

    public void UIInit(int wingID)
    {
    }

    public void UITweenPlay(int id, int arg1)
    {
    }

    public void UpdateLeftScroll()
    {
    }

    public void UpdateSwitchBtn(int wingID)
    {
    }

    public void UpgradeBack(int num2)
    {
    }

    public void UpgradeSet(UEHostWing.WingInfo.UnLock index)
    {
    }
}
