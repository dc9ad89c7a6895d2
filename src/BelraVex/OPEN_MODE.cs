namespace BelraVex
{
    /// <summary>
    /// How UEBinaryFile and UETextFile open a file.
    /// </summary>
    public enum OPEN_MODE
    {
        OPEN_READ,
        OPEN_WRITE_CREATE,
    }
}
