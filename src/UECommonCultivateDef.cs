/// <summary>
/// The common cultivation's operations (as GeneralGrowthOp sends them) and its storages: the
/// kinds of thing a cultivation grows (wings, mounts, horcruxes, skins, titles, flashes), some in
/// more than one storage.
/// </summary>
public static class UECommonCultivateDef
{
    public enum OpType
    {
        UNLOCK = 0,
        UPGRADE,
        BREAK,
        TRAIN,
    }

    public enum CultivateStorageType
    {
        WING = 0,
        WING1,
        WING2,
        MOUNT,
        MOUNT1,
        MOUNT2,
        HORCRUX,
        HORCRUX1,
        SKIN,
        TITLE,
        FLASH,
        SERVANT,
        COUNT,
    }
}
