/// <summary>
/// Horcrux row; name and desc become localized text when they are uidata keys.
/// </summary>
public class UIDataHorcrux : UIDataBase
{
    public uint tid;
    public int displayType;
    public string name;
    public string desc;
}
