/// <summary>
/// An awakening the host holds: its lucky id, its stars and its advance.
/// </summary>
public class AwakeInfo
{
    public int luckyId;
    public int star;
    public int advance;
}
