/// <summary>
/// One move of a pack sort: the item in slot src goes to slot dst.
/// </summary>
public class SortIvtrItem
{
    public int src;
    public int dst;

    public SortIvtrItem(int src, int dst)
    {
        this.src = src;
        this.dst = dst;
    }
}
