namespace LANRAREL
{
    /// <summary>
    /// Handles one incoming protocol on the main thread; returns ProtocolHandler.PROCESS_DELAY to
    /// have it handed in again on the next pass.
    /// </summary>
    public delegate int PrtclHandler(Protocol protocol);
}
