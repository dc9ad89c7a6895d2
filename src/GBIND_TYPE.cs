/// <summary>
/// How a player is bound to another (its info's bindType): not at all, hugging or hugged, or
/// riding the other's mount for two.
/// </summary>
public enum GBIND_TYPE
{
    GN_BIND_NONE = 0,
    GN_BIND_HUG,
    GN_BIND_HUGGED,
    GN_BIND_MULTI_MOUNT,
}
