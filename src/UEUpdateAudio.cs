/// <summary>
/// The music of the update phase, which goes on into the login screen until it is destroyed.
/// </summary>
public class UEUpdateAudio
{
    private static UEUpdateAudio mInstance = null;

    public static UEUpdateAudio Get()
    {
        if (mInstance == null)
        {
            mInstance = new UEUpdateAudio();
        }

        return mInstance;
    }

    public void Destroy()
    {
        mInstance = null;
    }
}
