namespace BelraVex
{
    /// <summary>
    /// Special moves along a path; a path point names the one that starts there.
    /// </summary>
    public enum SPECIAL_MOVE
    {
        SPECIAL_PM_NONE,
        SPECIAL_PM_GROUND_START,
        SPECIAL_PM_GROUND_LOOP,
        SPECIAL_PM_GROUND_END,
        SPECIAL_PM_FLY_START,
        SPECIAL_PM_FLY_LOOP,
        SPECIAL_PM_FLY_GLIDE,
        SPECIAL_PM_FLY_ACCELERATE,
        SPECIAL_PM_FLY_END,
        SPECIAL_PM_SITFLY_START,
        SPECIAL_PM_SITFLY_LOOP,
        SPECIAL_PM_SITFLY_GLIDE,
        SPECIAL_PM_SITFLY_ACCELERATE,
        SPECIAL_PM_SITFLY_END,
        SPECIAL_PARADE_BEGIN,
        SPECIAL_PARADE_END,
    }
}
