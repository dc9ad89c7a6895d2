/// <summary>
/// Mount row; its name and unlockDes strings may be replaced by localized text.
/// </summary>
public class UIDataMount : UIDataBase
{
    public uint tid;
    public string name;
    public string unlockDes1;
    public string unlockDes2;
    public string unlockDes3;
}
