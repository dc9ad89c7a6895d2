/// <summary>
/// A cultivation of the mounts (storage MOUNT2) can take its next step. It marks the minion
/// buttons and the mount tab, as the mount points do.
/// </summary>
public class UERedPointCommonCultivateMount2 : UERedPointCommonCultivateMount
{
    protected override UECommonCultivateDef.CultivateStorageType Storage
    {
        get { return UECommonCultivateDef.CultivateStorageType.MOUNT2; }
    }
}
