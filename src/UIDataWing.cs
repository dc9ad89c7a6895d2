/// <summary>
/// Wing row; name may become localized text, and disPlayType is kept as given.
/// </summary>
public class UIDataWing : UIDataBase
{
    public uint tid;
    public string name;
    public int disPlayType;
}
