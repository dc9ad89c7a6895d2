namespace BelraVex
{
    /// <summary>
    /// Steps of a surround move around a target.
    /// </summary>
    public enum SURROUNDSTATE
    {
        IDLE,
        CHASE,
        TRICK1,
        TRICK2,
        TRICK3,
        TRICK4,
        TRICK5,
        TRICK6,
    }
}
