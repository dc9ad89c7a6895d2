using System.Collections.Generic;

/// <summary>
/// A cultivation of the horcruxes (storage HORCRUX) can take its next step. It marks the main menu
/// button.
/// </summary>
public class UERedPointCommonCultivateHorcrux : UERedPointBase
{
    protected virtual UECommonCultivateDef.CultivateStorageType Storage
    {
        get { return UECommonCultivateDef.CultivateStorageType.HORCRUX; }
    }

    public override bool CanShow()
    {
        List<UIDataRedPointLevel> uiDataList = UIDataUtil.GetLstRedPointLevel();
        if (uiDataList != null && uiDataList.Count > 0 && UEGlobal.IsLimited(uiDataList[0].horcrux_limit))
        {
            return false;
        }
        return UECommonCultivateUtil.HaveCultivateCanShowRed(Storage);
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
