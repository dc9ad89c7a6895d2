/// <summary>
/// IvtrItem row; desc becomes localized text when it is a uidata text key.
/// </summary>
public class UIDataIvtrItem : UIDataBase
{
    public uint tid;
    public string desc;
}
