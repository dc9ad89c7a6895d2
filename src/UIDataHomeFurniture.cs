/// <summary>
/// HomeFurniture row: DataID, DetailType, SpecialType and an isDefault flag.
/// </summary>
public class UIDataHomeFurniture : UIDataBase
{
    public uint DataID;
    public int DetailType;
    public int SpecialType;
    public bool isDefault;
}
