public class COMMON_CULTIVATE_PACKAGE_CONFIG : DATA_BASE
{
    public int max_stage;
    // The storage (UECommonCultivateDef.CultivateStorageType) whose things the package grows.
    public int storage_type;
}
