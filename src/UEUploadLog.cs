/// <summary>
/// Sends the client's log files when asked to. Nothing in the client asks yet, so Tick has
/// nothing to send.
/// </summary>
public class UEUploadLog
{
    private static UEUploadLog mInstance = null;

    public static UEUploadLog Get()
    {
        if (mInstance == null)
        {
            mInstance = new UEUploadLog();
        }

        return mInstance;
    }

    public void Tick(uint deltime)
    {
    }
}
