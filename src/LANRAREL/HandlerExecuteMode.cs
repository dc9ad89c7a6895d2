namespace LANRAREL
{
    /// <summary>
    /// When a handler runs: EXEC_IMM as soon as its protocol is taken from the queue.
    /// </summary>
    public enum HandlerExecuteMode
    {
        EXEC_IMM = 0,
    }
}
