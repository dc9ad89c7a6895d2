/*
 * Four action formats, numbered from zero, for hugging and riding.
 */
namespace UEPlayerDef
{
    public enum ACTION_FORMAT
    {
        ACTFORMAT_HUG_ATTACH = 0,
        ACTFORMAT_HUGGED_ATTACH,
        ACTFORMAT_RIDING_SUFFIX,
        ACTFORMAT_RIDING_STAND,
    }
}
