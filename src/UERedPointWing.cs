using System.Collections.Generic;

/// <summary>
/// A wing can be activated for a time or unlocked (as the wing window checks for all wings). It
/// marks the main menu button; the wing window marks its own tabs.
/// </summary>
public class UERedPointWing : UERedPointBase
{
    public override bool CanShow()
    {
        List<UIDataRedPointLevel> uiDataList = UIDataUtil.GetLstRedPointLevel();
        if (uiDataList != null && uiDataList.Count > 0 && UEGlobal.IsLimited(uiDataList[0].wing_limit))
        {
            return false;
        }
        UEHostUser user = UEGlobal.GetHostUser();
        List<UIDataWing> lstWing = UIDataUtil.GetLstWing();
        if (UEGlobal.GetHostPlayer() == null || user == null || user.HostWing == null || lstWing == null)
        {
            return false;
        }
        for (int i = 0; i < lstWing.Count; i++)
        {
            if (lstWing[i] != null && (user.HostWing.CanWingBeTimeActive(lstWing[i].tid) || user.HostWing.CanWingUnlock(lstWing[i].tid)))
            {
                return true;
            }
        }
        return false;
    }

    protected override void SetRedPointBtns()
    {
        DlgMain dlgMain = UEGlobal.GetUIMan().GetDialog<DlgMain>();
        if (dlgMain != null)
        {
            AddBtn(dlgMain._openMainButtons);
        }
    }

    public override DlgButton.RedPointType GetRedPointType()
    {
        return DlgButton.RedPointType.Yellow;
    }
}
