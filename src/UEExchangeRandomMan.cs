/// <summary>
/// The random store: its goods as the server last rolled them.
/// </summary>
public class UEExchangeRandomMan
{
    public UEGSS2CRandomStoreData StoreData { get; private set; }

    public void On_GSCmd_RANDOM_STORE_DATA(UEGSS2CRandomStoreData cmd)
    {
        StoreData = cmd;
    }
}
