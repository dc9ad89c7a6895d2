/// <summary>
/// States of ping counting, numbered 0 to 2 in the order declared.
/// </summary>
public enum PING_COUNT_STATE
{
    NO_HINTING = 0,
    COUNTING,
    HINTING,
}
