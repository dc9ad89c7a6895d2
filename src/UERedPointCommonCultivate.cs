using System.Collections.Generic;

/// <summary>
/// A cultivation of one storage can take its next step, once the host is past the level at which
/// the red point level data opens that storage's points. It marks the main menu button.
/// </summary>
public abstract class UERedPointCommonCultivate : UERedPointBase
{
    protected abstract UECommonCultivateDef.CultivateStorageType Storage { get; }

    // The level limit of the storage's points in the red point level data.
    protected abstract int LevelLimit(UIDataRedPointLevel level);

    public override bool CanShow()
    {
        List<UIDataRedPointLevel> uiDataList = UIDataUtil.GetLstRedPointLevel();
        if (uiDataList != null && uiDataList.Count > 0 && UEGlobal.IsLimited(LevelLimit(uiDataList[0])))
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
