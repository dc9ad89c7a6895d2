/// <summary>
/// The buff shown over an object's head: its icon.
/// </summary>
public class DlgBuffCell : DlgObject
{
    public UISprite _iconSprite;

    public void SetInfo(BuffInfo showedBuff)
    {
        if (showedBuff != null)
        {
            UEUITools.SetSpriteName(_iconSprite, UIUtility.GetIconName((uint)showedBuff.icon_id));
        }
    }
}
