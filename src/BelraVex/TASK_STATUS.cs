namespace BelraVex
{
    /// <summary>
    /// The state of a task that a region's events require.
    /// </summary>
    public enum TASK_STATUS
    {
        STATUS_NONE,
        STATUS_FINISHED,
        STATUS_UNDERWAY,
        STATUS_OTHER,
    }
}
