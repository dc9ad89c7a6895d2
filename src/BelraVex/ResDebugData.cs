namespace BelraVex
{
    /// <summary>
    /// One load-time sample of the performance log.
    /// </summary>
    public class ResDebugData
    {
        public float Time;
    }
}
