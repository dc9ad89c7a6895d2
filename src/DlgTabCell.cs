
/// <summary>
/// A tab of a tab view: a cell with a name on its label.
/// </summary>
public class DlgTabCell : DlgGridCell
{
    public void Init(string label)
    {
        UILabel nameLabel = GetComponentInChildren<UILabel>(true);
        if (nameLabel != null)
        {
            nameLabel.text = label;
        }
    }
}
