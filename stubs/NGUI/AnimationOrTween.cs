// Stand-in for NGUI's AnimationOrTween enums.
namespace AnimationOrTween
{
    /// <summary>
    /// Has only the first four of NGUI's trigger values.
    /// </summary>
    public enum Trigger
    {
        None,
        OnClick,
        OnHover,
        OnPress,
    }

    public enum Direction
    {
        Reverse = -1,
        Toggle = 0,
        Forward = 1,
    }

    public enum EnableCondition
    {
        DoNothing = 0,
        EnableThenPlay,
        IgnoreDisabledState,
    }

    public enum DisableCondition
    {
        DisableAfterReverse = -1,
        DoNotDisable = 0,
        DisableAfterForward = 1,
    }
}
