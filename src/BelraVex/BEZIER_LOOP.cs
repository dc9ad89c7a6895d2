namespace BelraVex
{
    /// <summary>
    /// How a path is followed, as stored in the path data.
    /// </summary>
    public enum BEZIER_LOOP
    {
        ONE_WAY = 0,
        LOOP = 1,
        NO_PATH = 2,
        ROUND_TRIP = 3,
    }
}
