/// <summary>
/// The random store's goods, each a DlgExchangeItem; new store data or exchange counts show them
/// again.
/// </summary>
public class DlgExchangeRandom : DlgPanel
{
    public void Refresh(bool countsChanged)
    {
        DlgExchangeItem[] items = GetComponentsInChildren<DlgExchangeItem>();
        for (int i = 0; i < items.Length; i++)
        {
            items[i].Refresh();
        }
    }
}
