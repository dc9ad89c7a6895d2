/// <summary>
/// The exchange goods, each a DlgExchangeItem; a change of the exchange counts shows them again.
/// </summary>
public class DlgExchange : DlgPanel
{
    public void Refresh()
    {
        DlgExchangeItem[] items = GetComponentsInChildren<DlgExchangeItem>();
        for (int i = 0; i < items.Length; i++)
        {
            items[i].Refresh();
        }
    }
}
