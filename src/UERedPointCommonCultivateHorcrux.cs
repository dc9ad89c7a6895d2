/// <summary>
/// A cultivation of the horcruxes (storage HORCRUX) can take its next step. It marks the main menu
/// button.
/// </summary>
public class UERedPointCommonCultivateHorcrux : UERedPointCommonCultivate
{
    protected override UECommonCultivateDef.CultivateStorageType Storage
    {
        get { return UECommonCultivateDef.CultivateStorageType.HORCRUX; }
    }

    protected override int LevelLimit(UIDataRedPointLevel level)
    {
        return level.horcrux_limit;
    }
}
