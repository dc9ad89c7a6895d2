/// <summary>
/// A cultivation of the wings (storage WING) can take its next step. It marks the main menu
/// button; the wing window marks its own tabs.
/// </summary>
public class UERedPointCommonCultivateWing : UERedPointCommonCultivate
{
    protected override UECommonCultivateDef.CultivateStorageType Storage
    {
        get { return UECommonCultivateDef.CultivateStorageType.WING; }
    }

    protected override int LevelLimit(UIDataRedPointLevel level)
    {
        return level.wing_limit;
    }
}
