public class COMMON_CULTIVATE_PACKAGE_CONFIG : DATA_BASE
{
    public int max_stage;
}
