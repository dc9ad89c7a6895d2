namespace BelraVex
{
    /// <summary>
    /// The log file a message is written to.
    /// </summary>
    public enum LoggerFile
    {
        LF_DEFAULT = 0,
    }
}
