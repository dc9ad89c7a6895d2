/// <summary>
/// One star prop of a mount: its base value, what its stars add, and the stage that opens it.
/// </summary>
public class MountStarCell
{
    public int index;
    public int star;
    public int value;
    public int addvalue;
    public int openLevel;
    public bool isActive;
}
