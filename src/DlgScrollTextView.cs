/// <summary>
/// A scrolled text: the label that shows it.
/// </summary>
public class DlgScrollTextView : DlgObject
{
    public UILabel _textLabel;

    public void SetText(string text)
    {
        if (_textLabel != null)
        {
            _textLabel.text = text;
        }
    }
}
