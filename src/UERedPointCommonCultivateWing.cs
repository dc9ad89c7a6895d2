using System.Collections.Generic;

/// <summary>
/// A cultivation of the wings (storage WING) can take its next step. It marks the main menu
/// button; the wing window marks its own tabs.
/// </summary>
public class UERedPointCommonCultivateWing : UERedPointBase
{
    protected virtual UECommonCultivateDef.CultivateStorageType Storage
    {
        get { return UECommonCultivateDef.CultivateStorageType.WING; }
    }

    public override bool CanShow()
    {
        List<UIDataRedPointLevel> uiDataList = UIDataUtil.GetLstRedPointLevel();
        if (uiDataList != null && uiDataList.Count > 0 && UEGlobal.IsLimited(uiDataList[0].wing_limit))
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
