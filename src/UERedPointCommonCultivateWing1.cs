/// <summary>
/// A cultivation of the wings (storage WING1) can take its next step. It marks the main menu
/// button; the wing window marks its own tabs.
/// </summary>
public class UERedPointCommonCultivateWing1 : UERedPointCommonCultivateWing
{
    protected override UECommonCultivateDef.CultivateStorageType Storage
    {
        get { return UECommonCultivateDef.CultivateStorageType.WING1; }
    }
}
