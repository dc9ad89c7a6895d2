/// <summary>
/// A new best arena rank: the rank and the bound cash it brings.
/// </summary>
public class DlgArenaBestRanking : DlgPanel
{
    public UILabel _rankLabel;
    public UILabel _bindCashLabel;

    public void Init(int rank, int bindCash)
    {
        if (_rankLabel != null)
        {
            _rankLabel.text = rank.ToString();
        }
        if (_bindCashLabel != null)
        {
            _bindCashLabel.text = bindCash.ToString();
        }
    }
}
