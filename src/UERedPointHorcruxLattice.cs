using System.Collections.Generic;

/// <summary>
/// A node of an unlocked horcrux's lattice can be unlocked or powered up (as the lattice cells
/// check for their horcrux). It marks the main menu button; the cells mark themselves.
/// </summary>
public class UERedPointHorcruxLattice : UERedPointBase
{
    public override bool CanShow()
    {
        List<UIDataRedPointLevel> uiDataList = UIDataUtil.GetLstRedPointLevel();
        if (uiDataList != null && uiDataList.Count > 0 && UEGlobal.IsLimited(uiDataList[0].horcrux_limit))
        {
            return false;
        }
        UEHostHorcrux horcrux = UEGlobal.GetHostHorcruxMan();
        UEHostHorcruxLattice lattice = UEGlobal.GetHostHorcruxLatticeMan();
        if (horcrux == null || lattice == null)
        {
            return false;
        }
        foreach (UnlockHorInfo info in horcrux.GetUnlockedHorcruxes())
        {
            LATTICE_HORCRUX_CONFIG conf = lattice.GetLatticeHorcruxConfig(info.HorcruxId);
            int nodes = conf == null || conf.attrs == null ? 0 : conf.attrs.Length;
            for (int i = 0; i < nodes; i++)
            {
                if (lattice.CanUnlockNode(info.HorcruxId, i) || lattice.CanUpgradeNode(info.HorcruxId, i))
                {
                    return true;
                }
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
}
