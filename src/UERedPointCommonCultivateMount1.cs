/// <summary>
/// A cultivation of the mounts (storage MOUNT1) can take its next step. It marks the minion
/// buttons and the mount tab, as the mount points do.
/// </summary>
public class UERedPointCommonCultivateMount1 : UERedPointCommonCultivateMount
{
    protected override UECommonCultivateDef.CultivateStorageType Storage
    {
        get { return UECommonCultivateDef.CultivateStorageType.MOUNT1; }
    }
}
