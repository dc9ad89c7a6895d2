/// <summary>
/// UI data row from a Skin element, with tid and level.
/// </summary>
public class UIDataSkin : UIDataBase
{
    public uint tid;
    public int level;
}
