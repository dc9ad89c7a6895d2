/// <summary>
/// A cultivation of the wings (storage WING2) can take its next step. It marks the main menu
/// button; the wing window marks its own tabs.
/// </summary>
public class UERedPointCommonCultivateWing2 : UERedPointCommonCultivateWing
{
    protected override UECommonCultivateDef.CultivateStorageType Storage
    {
        get { return UECommonCultivateDef.CultivateStorageType.WING2; }
    }
}
