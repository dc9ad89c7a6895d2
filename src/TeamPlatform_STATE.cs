/// <summary>
/// Six team platform states numbered in declaration order, from UnRegister (0) through Start (5).
/// </summary>
public enum TeamPlatform_STATE
{
    UnRegister = 0,
    Registered,
    MatchOk,
    Ready,
    AllReady,
    Start,
}
