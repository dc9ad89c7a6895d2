/// <summary>
/// A piece of furniture as it is placed: its id, template, cell and facing.
/// </summary>
public class FurnitureInitInfo
{
    public int mid;
    public uint tid;
    public int cellX;
    public int cellZ;
    public int dirType;
    public bool isLoadingInit;
}
