/// <summary>
/// A cultivation of the horcruxes (storage HORCRUX1) can take its next step. It marks the main menu
/// button.
/// </summary>
public class UERedPointCommonCultivateHorcrux1 : UERedPointCommonCultivateHorcrux
{
    protected override UECommonCultivateDef.CultivateStorageType Storage
    {
        get { return UECommonCultivateDef.CultivateStorageType.HORCRUX1; }
    }
}
