/// <summary>
/// The UDP side of the client. This client logs in over TCP only, so UDP login stays off until
/// something turns it on.
/// </summary>
public class UDPMan
{
    private static UDPMan mInstance = null;

    public static UDPMan Get()
    {
        if (mInstance == null)
        {
            mInstance = new UDPMan();
        }

        return mInstance;
    }

    public bool SupportUDPLogin { get; set; }
}
