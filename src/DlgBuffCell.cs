public class DlgBuffCell : DlgObject
{
    public void SetInfo(BuffInfo showedBuff)
    {
    }
}
