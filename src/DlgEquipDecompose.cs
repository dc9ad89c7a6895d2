/// <summary>
/// Decomposing equipment: the server's answer shows how many products it gave.
/// </summary>
public class DlgEquipDecompose : DlgPanel
{
    public UILabel _productsLabel;

    public void DeComposeResult(int products)
    {
        if (_productsLabel != null)
        {
            _productsLabel.text = products.ToString();
        }
    }
}
